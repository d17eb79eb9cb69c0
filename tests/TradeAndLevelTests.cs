/*
 * Checks trading, levelling, idle income, upgrades and the number rules behind them, partly by
 * clicking through the main scene and partly by calling WagonMgr directly. Play, TravelTo and
 * LevelUp wrap the click sequences for a started game, a trip ended at once by clicking the wagon,
 * and a level-up forced by the nextLv button. The rule tests set money, stock, levels or crystals
 * on the shared WagonMgr instance, then compare returned counts and costs with worked numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TradeAndLevelTests : GameTest
{
    static WagonMgr W => WagonMgr.Instance;
    static string Msg => Player.Text("msgPnl/bgPnl/msgTMP");

    void Play()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
    }

    void TravelTo(int town)
    {
        Player.Click("map/townBtnParents/" + town);
        Player.Click("map/travelInfoPnl/goBtn");
        Player.Click("map/Wagons/wagon");
        // The extra Step after arrival lets the town change settle before the caller's next click.
        Player.Step();
    }

    void LevelUp()
    {
        // nextLv fills experience and adds 1,000 G. The two clicks open the level-up panel and
        // confirm it, which leaves the unlocked panel open.
        Player.Gui("nextLv");
        Player.Click("HUD/lvupBtn");
        Player.Click("lvUpPnl/lvupBtn");
    }

    [Fact]
    public void TradingBuysInUnitsSellsOpensAnItemAndTurnsProfitIntoExperience()
    {
        Play();
        Player.Click("HUD/tradeBtn");
        // Unit 1 buys 10 apples at 17: 1,500 - 170 = 1,330.
        Player.Click("tradePnl/unitTglParent/1");
        Player.Click("tradePnl/sellBtnParent/0");
        Assert.Equal("1,330", Player.Text("HUD/moneyTMP"));
        // Unit 3 fills what is left. Twenty more bring stock to its cap of 30 and cost 340,
        // leaving 990.
        Player.Click("tradePnl/unitTglParent/3");
        Player.Click("tradePnl/sellBtnParent/0");
        Assert.Equal("30<size=80%> / 30", Player.Text("tradePnl/stockTMP"));
        Assert.Equal("990", Player.Text("HUD/moneyTMP"));
        Player.Click("tradePnl/closeBtn");

        TravelTo(1);
        Player.Click("HUD/tradeBtn");
        Player.Click("tradePnl/stockBtnParent/0");
        // All 30 sell for 18 in town 1: 990 + 540 = 1,530. The profit of 30 also becomes 30
        // experience.
        Assert.Equal("1,530", Player.Text("HUD/moneyTMP"));
        Assert.Equal("You get a profit +30", Msg);
        Assert.Equal(30, W.expNum.Value);
        // Unit 0 buys a single fish here for 30, leaving 1,500.
        Player.Click("tradePnl/unitTglParent/0");
        Player.Click("tradePnl/sellBtnParent/1");
        Player.Click("tradePnl/closeBtn");

        TravelTo(0);
        Player.Click("HUD/tradeBtn");
        // Selling fish in Aomo, which did not deal in it, makes the town start selling it and sets
        // its item flag 1. The one fish brings 32: 1,500 + 32 = 1,532.
        Player.Click("tradePnl/stockBtnParent/0");
        Assert.Equal("Aomo start selling <sprite=65>", Msg);
        Assert.True(TownMgr.Instance.townList[0].itemFlagList[1]);
        Assert.Equal("1,532", Player.Text("HUD/moneyTMP"));
    }

    [Fact]
    public void LevellingUpNeedsExperienceAndMoneyThenOpensTownsItemsWagonsAndCrews()
    {
        Play();
        // Without experience the level-up is refused, and the message shows progress toward 1000.
        Player.Click("HUD/lvupBtn");
        Assert.Equal("Need more experience.\n0/1000", Msg);

        Player.Gui("nextLv");
        // Experience is full but money is 999 G against a cost of 1,000 G, so the panel opens yet
        // the purchase is refused.
        W.moneyNum.Value = 999;
        Player.Click("HUD/lvupBtn");
        Assert.Equal("1,000G", Player.Text("lvUpPnl/costTMP"));
        Assert.Equal("2", Player.Text("lvUpPnl/lvTMP"));
        Player.Click("lvUpPnl/lvupBtn");
        Assert.Equal("Not enough money.", Msg);

        // A second nextLv adds 1,000 G. Paying the cost out of 1,999 leaves 999, and the level-up
        // also grants 2 crystals.
        Player.Gui("nextLv");
        Player.Click("lvUpPnl/lvupBtn");
        Assert.Equal("2", Player.Text("HUD/traderLvTMP"));
        Assert.False(Player.Find("lvUpPnl").activeSelf);
        Assert.Equal("999", Player.Text("HUD/moneyTMP"));
        Assert.Equal("2", Player.Text("HUD/stoneTMP"));
        // Level 2 opens town 4, item 4 and crew 5, and the reward panel names them.
        Assert.Equal(4, TownMgr.Instance.unlockedTownID);
        Assert.Equal(4, W.unlockedItemID);
        Assert.Equal(5, W.unlockedCrewID);
        string opened = Player.Text("unlockedPnl/rewardTMP");
        Assert.Contains("Vegala", opened);
        Assert.Contains("New Crew", opened);

        Player.Click("unlockedPnl/closeBtn");
        // Level 3 opens wagon 1 and adds a second wagon actor.
        LevelUp();
        Assert.Equal(1, W.unlockedWagonID);
        Assert.Equal(2, W.allWagonActors.Count);
        Assert.Contains("New wagon", Player.Text("unlockedPnl/rewardTMP"));
    }

    [Fact]
    public void AutoWagonsEarnIdleMoneyUpToTheLimitAndTheButtonCollectsIt()
    {
        Play();
        // Two level-ups reach level 3, where wagon 1 joins and starts earning idle money.
        LevelUp();
        LevelUp();
        Player.Click("unlockedPnl/closeBtn");
        Player.Wait(40f);
        int earned = W.idleMoneyNum.Value;
        // Idle money grows in steps of 10, and the HUD shows it against the limit of 600.
        Assert.True(earned > 0 && earned % 10 == 0, "idle " + earned);
        Assert.Equal(earned + "<size=80%> / 600", Player.Text("HUD/idleMoneyBtn/idleMoneyTMP"));

        // The idleMoney button fills it to the limit, which raises the arrow.
        Player.Gui("idleMoney");
        Assert.Equal(600, W.idleMoneyNum.Value);
        Assert.True(Player.Find("HUD/idleMoneyBtn/idleMoneyArrowImg").activeSelf);
        long before = W.moneyNum.Value;
        // Collecting moves all of it into money and empties the store.
        Player.Click("HUD/idleMoneyBtn");
        Assert.Equal(before + 600, W.moneyNum.Value);
        Assert.Equal(0, W.idleMoneyNum.Value);
        Assert.False(Player.Find("HUD/idleMoneyBtn/idleMoneyArrowImg").activeSelf);
    }

    [Fact]
    public void UpgradesAreBoughtWithCrystals()
    {
        Play();
        Player.Click("HUD/upgradeBtn");
        // Upgrade 0 with no crystals is refused, and capacity stays 30.
        Player.Click("upgradePnl/ugBtns/0");
        Assert.Equal("Not enough crystal.", Msg);
        Assert.Equal(30, W.MaxStock);

        Player.Gui("stone");
        // With 100 crystals, the first step of each of the three upgrades costs 1 (level 0 + 1).
        // That leaves 97, with capacity 50 and defence and repair at 2.
        Player.Click("upgradePnl/ugBtns/0");
        Player.Click("upgradePnl/ugBtns/1");
        Player.Click("upgradePnl/ugBtns/2");
        Assert.Equal("97", Player.Text("HUD/stoneTMP"));
        Assert.Equal("0<size=80%> / 50", Player.Text("HUD/stockTMP"));
        Assert.Equal(2, W.getMainWagonDef());
        Assert.Equal(2, W.getMainWagonRepair());
        Assert.Equal("50<size=7> cap", Player.Text("upgradePnl/ugBtns/0/infoTMP"));
    }

    [Fact]
    public void BuyingIsBoundedByMoneyByFreeCapacityAndByTheMaxUnit()
    {
        StartMain();
        W.moneyNum.Value = 100;
        Assert.Equal(5, W.buyItem(0, 10));  // 17 G each
        Assert.Equal(15, W.moneyNum.Value);
        // 100 G buys only 5 of the 10 asked: 85 spent and 15 left, after which nothing more can be
        // bought.
        Assert.Equal(0, W.buyItem(0, 1));

        W.addItemQty(0, 25, 17);
        W.moneyNum.Value = 1000;
        // With 5 + 25 = 30 in stock the wagon is full, so nothing is bought and money is
        // untouched.
        Assert.Equal(0, W.buyItem(0, 1));
        Assert.Equal(1000, W.moneyNum.Value);

        // With room and money beyond need, the max unit buys exactly GameMgr.maxItemQty on top of
        // the 30 already held.
        W.MaxStock = 200000;
        W.moneyNum.Value = 10000000;
        Player.Click("HUD/tradeBtn");
        Player.Click("tradePnl/unitTglParent/3");
        Player.Click("tradePnl/sellBtnParent/0");
        Assert.Equal(30 + GameMgr.maxItemQty, W.stockNum.Value);
    }

    [Fact]
    public void AFirstSaleInATownThatDoesNotDealInAnItemSellsOnlyOne()
    {
        StartMain();
        W.addItemQty(1, 10, 30);
        // Selling 10 fish in town 0, which does not deal in it, sells just 1 at 32 and opens the
        // item. The next sale takes the 9 left, for 10 × 32 = 320 in all.
        W.sellItem(1, 10);
        Assert.Equal(9, W.stockNum.Value);
        Assert.Equal(1500 + 32, W.moneyNum.Value);
        W.sellItem(1, 10);
        Assert.Equal(0, W.stockNum.Value);
        Assert.Equal(1500 + 320, W.moneyNum.Value);
    }

    [Fact]
    public void ProfitCountsOnlyWhenTheLastUnitGoesAndOnlyWhenPositive()
    {
        StartMain();
        W.addItemQty(0, 10, 10);
        W.addItemQty(0, 10, 20);
        // Item 5 is not held, so nothing is removed and 0 is returned.
        Assert.Equal(0, W.reduceItemQty(5, 1, 1));
        // Two lots of 10, bought at 10 and 20, cost 300. Selling 19 returns 19 but gives no
        // experience, because profit is counted only when the last unit goes.
        Assert.Equal(19, W.reduceItemQty(0, 19, 17));
        Assert.Equal(0, W.expNum.Value);
        // Asking for 5 when 1 is left sells just that one. The 20 units bring 20 × 17 = 340, so a
        // profit of 40 becomes experience and the item leaves the list.
        Assert.Equal(1, W.reduceItemQty(0, 5, 17));
        Assert.Equal(40, W.expNum.Value);  // cost 300, sold 340
        Assert.Empty(W.itemList);

        // A loss (bought at 20, sold at 19) and a break-even add nothing. Experience stays 40, and
        // the message still shows the last profit.
        W.addItemQty(2, 2, 20);
        W.reduceItemQty(2, 2, 19);
        Assert.Equal(40, W.expNum.Value);
        W.addItemQty(2, 2, 20);
        W.reduceItemQty(2, 2, 20);
        Assert.Equal(40, W.expNum.Value);
        Assert.Equal("You get a profit +40", Msg);
        Assert.Empty(W.itemList);
    }

    [Fact]
    public void TheLevelUpCostFollowsItsBands()
    {
        StartMain();
        int[] levels = { 5, 10, 15, 22, 26, 27 };
        int[] costs = { 15000, 165000, 600000, 4807000, 15444000, 17388000 };
        // traderLv is set directly for each sampled level, and getNextLvupCost must match the
        // listed cost.
        for (int i = 0; i < levels.Length; i++)
        {
            W.traderLv.Value = levels[i];
            Assert.Equal(costs[i], W.getNextLvupCost());
        }
    }

    [Fact]
    public void WagonsAndCrewsUnlockAtTheirLevelsAndTheLastUnlockSaysSo()
    {
        StartMain();
        // -1 marks IDs with no unlock level: the starting wagon 0, crews up to 4, and ID 16.
        Assert.Equal(new[] { -1, 3, 23, 24, 27, -1 }, new[] { 0, 1, 11, 12, 15, 16 }.Select(W.getWagonUnlockLv));
        Assert.Equal(new[] { -1, 2, 22, -1 }, new[] { 4, 5, 15, 16 }.Select(W.getCrewUnlockLv));

        // With the last wagon and crew already open, level 27 reports that everything is unlocked
        // and level 28 that nothing is left. Setting the IDs directly adds no wagon actor.
        W.unlockedWagonID = 15;
        W.unlockedCrewID = 15;
        W.unlockFeature(27);
        Assert.EndsWith("Congratulations!\nYou unlocked all wagons,\nTowns, Items and Crews.", Player.Text("unlockedPnl/rewardTMP"));
        W.unlockFeature(28);
        Assert.EndsWith("No more features to unlock.", Player.Text("unlockedPnl/rewardTMP"));
        Assert.Single(W.allWagonActors);
    }

    [Fact]
    public void AnUpgradeCostsItsLevelPlusOneUpToTheLimit()
    {
        StartMain();
        Player.Click("HUD/upgradeBtn");
        W.stoneNum.Value = 2;
        // Level 0 costs 1 and level 1 costs 2. Two crystals pay for the first, and two more pay
        // for the second and leave 0, so capacity is 30 + 20 + 20 = 70.
        Assert.True(W.doUpgrade(0));
        W.stoneNum.Value = 2;
        Assert.True(W.doUpgrade(0));
        Assert.Equal(0, W.stoneNum.Value);
        Assert.Equal(70, W.MaxStock);

        // At level 254 the step costs 255 (1000 - 255 = 745). A further call fails and spends
        // nothing.
        W.crntUgLv[1] = 254;
        W.stoneNum.Value = 1000;
        Assert.True(W.doUpgrade(1));
        Assert.Equal(745, W.stoneNum.Value);
        Assert.False(W.doUpgrade(1));
        Assert.Equal("No more upgrades.", Msg);
        Assert.Equal(745, W.stoneNum.Value);
    }
}

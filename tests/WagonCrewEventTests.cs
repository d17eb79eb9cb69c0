/*
 * Covers the upgrade panel's wagon browser, hiring and removing crews and stickers, and the robber
 * and breakdown events of a trip, mostly through clicks on the main scene. Event starts a trip to
 * town 1 when the wagon is idle, raises an event through its debug button, and checks that the
 * wagon stopped and the panel is shown. TapWhileShown then taps the panel away and checks that the
 * trip resumed. The rule tests call WagonMgr directly for capacity limits, hire costs, and
 * refusals for lack of money or crystals.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WagonCrewEventTests : GameTest
{
    static WagonMgr W => WagonMgr.Instance;
    static string Msg => Player.Text("msgPnl/bgPnl/msgTMP");
    /// <summary>
    /// An absent object counts as not shown instead of throwing.
    /// </summary>
    static bool Shown(string path) => Player.Find(path)?.activeInHierarchy == true;

    void Start()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
    }

    static void LevelUp()
    {
        Player.Gui("nextLv");
        Player.Click("HUD/lvupBtn");
        Player.Click("lvUpPnl/lvupBtn");
        // The reward panel is closed after each level so that later clicks reach the HUD.
        Player.Click("unlockedPnl/closeBtn");
    }

    // Sets off for town 1 and raises the event the debug button names; it stops the wagon a second later.
    static void Event(string label, string pnl)
    {
        // A wagon already moving from an earlier event needs no new trip.
        if (!W.mainWagon.isMoving.Value)
        {
            Player.Click("map/townBtnParents/1");
            Player.Click("map/travelInfoPnl/goBtn");
        }
        Player.Gui(label);
        Player.Wait(1.1f);
        Assert.False(W.mainWagon.isMoving.Value);
        Assert.True(Shown(pnl));
    }

    static void TapWhileShown(string pnl)
    {
        // Taps up to 200 times and stops once the panel closes, after which the trip must have
        // resumed.
        for (int i = 0; i < 200 && Shown(pnl); i++) Player.Click(pnl + "/tapBtn");
        Assert.False(Shown(pnl));
        Assert.True(W.mainWagon.isMoving.Value);
    }

    [Fact]
    public void UpgradePanelBrowsesWagonsAndANewOneBecomesMain()
    {
        Start();
        Player.Click("HUD/upgradeBtn");
        // Wagon 1 is locked at the start: its name is hidden, its unlock level shows, and it
        // cannot be chosen.
        Player.Click("upgradePnl/RBtn");
        Assert.Equal("???", Player.Text("upgradePnl/wagonNameTMP"));
        Assert.Equal("Lv 3", Player.Text("upgradePnl/lockImg/lockTMP"));
        Assert.False(Shown("upgradePnl/wagonTgl"));
        // More clicks than there are wagons end on the last one, locked at level 27, where the
        // right button is disabled.
        for (int i = 0; i < 20; i++) Player.Click("upgradePnl/RBtn");
        Assert.Equal("Lv 27", Player.Text("upgradePnl/lockImg/lockTMP"));
        Assert.False(Player.Get<Button>("upgradePnl/RBtn").interactable);
        Player.Click("upgradePnl/closeBtn");

        LevelUp();
        // Level 2 opens no wagon, so no notification shows.
        Assert.False(Shown("HUD/upgradeBtn/notifImg"));
        LevelUp();  // level 3 opens wagon 1
        Assert.True(Shown("HUD/upgradeBtn/notifImg"));
        Player.Click("HUD/upgradeBtn");
        // Opening the panel clears the notification.
        Assert.False(Shown("HUD/upgradeBtn/notifImg"));
        Player.Click("upgradePnl/RBtn");
        Assert.Equal("Hand wagon", Player.Text("upgradePnl/wagonNameTMP"));
        Assert.False(Player.Get<Toggle>("upgradePnl/wagonTgl").isOn);
        // Turning the toggle on makes wagon 1 the main wagon, so the mainWagon actor now carries
        // its thisWA.
        Player.Click("upgradePnl/wagonTgl");
        Assert.Equal(1, W.crntWagonID);
        Assert.Same(W.getWagon(1), W.mainWagon.thisWA);
        Assert.True(Player.Get<Toggle>("upgradePnl/wagonTgl").isOn);
        Assert.Contains("My Wagon", Player.Text("upgradePnl/autoTMP"));
    }

    [Fact]
    public void CrewIsHiredSwappedRemovedDeletedAndReloaded()
    {
        Start();
        Player.Gui("nextLv");  // +1,000 G
        Player.Click("HUD/upgradeBtn");
        Player.Click("upgradePnl/Crews/0");
        CrewAttr first = W.newCrewList[0], second = W.newCrewList[1];
        Player.Click("crewPnl/newCrewBtns/0");
        // Hiring the first offer costs 1,000 G (2,500 to 1,500) and moves it from the offers onto
        // wagon 0.
        Player.Click("crewPnl/hireDialog/hireBubble/hireBtn");
        Assert.Equal(1500, W.moneyNum.Value);
        Assert.Equal(new[] { first }, W.getWagon(0).crewList);
        Assert.True(Shown("upgradePnl/Crews/0/crewIcon"));

        Player.Click("crewPnl/newCrewBtns/0");  // now the second
        Player.Click("crewPnl/hireDialog/hireBubble/hireBtn");
        // Hiring into the occupied slot swaps: the old crew goes back to the offers, and money
        // drops another 1,000.
        Assert.Equal(500, W.moneyNum.Value);
        Assert.Equal(new[] { second }, W.getWagon(0).crewList);
        Assert.Contains(first, W.newCrewList);

        Player.Click("crewPnl/crntCrewBtn");
        // Removing the crew puts it back among the offers, restoring 5.
        Player.Click("crewPnl/removeDialog/removeBtn");
        Assert.Empty(W.getWagon(0).crewList);
        Assert.Equal(5, W.newCrewList.Count);
        Assert.False(Shown("upgradePnl/Crews/0/crewIcon"));

        Player.Click("crewPnl/newCrewBtns/0");
        // delBtn discards an offer instead of hiring it, leaving 4.
        Player.Click("crewPnl/hireDialog/hireBubble/delBtn");
        Assert.Equal(4, W.newCrewList.Count);

        Player.Click("crewPnl/reloadBtn");
        Assert.Equal("Long press to reload the list.", Msg);
        Player.Gui("stone");
        var before = W.newCrewList.ToList();
        // A short click only explains, while a 1.2 s hold reloads for 1 crystal and replaces every
        // offer with 5 new ones.
        Player.Hold("crewPnl/reloadBtn", 1.2f);
        Assert.Equal("List reloaded.", Msg);
        Assert.Equal(99, W.stoneNum.Value);
        Assert.Equal(5, W.newCrewList.Count);
        Assert.Empty(W.newCrewList.Intersect(before));
    }

    [Fact]
    public void StickersAreAttachedSwappedRemovedDeletedAndReloaded()
    {
        Start();
        LevelUp();
        LevelUp();  // wagon 1 has a sticker slot; 4 crystals
        Player.Gui("nextLv");  // money for two stickers
        Player.Click("HUD/upgradeBtn");
        Player.Click("upgradePnl/RBtn");
        Player.Click("upgradePnl/Stickers/0");
        // The first and fourth offers are kept. Once the first is taken, the fourth sits at button
        // 2.
        StickAttr first = W.newStickList[0], last = W.newStickList[3];
        long money = W.moneyNum.Value;
        Player.Click("stickPnl/newStickBtns/0");
        Player.Click("stickPnl/hireDialog/hireBubble/stickBtn");
        Assert.Equal(money - 1000, W.moneyNum.Value);
        Assert.Equal(new[] { first }, W.getWagon(1).stickList);
        Assert.True(Shown("upgradePnl/Stickers/0/stickIcon"));

        Player.Click("stickPnl/newStickBtns/2");  // the last one, 1,000 G
        Player.Click("stickPnl/hireDialog/hireBubble/stickBtn");
        Assert.Equal(money - 2000, W.moneyNum.Value);
        Assert.Equal(new[] { last }, W.getWagon(1).stickList);
        Assert.Contains(first, W.newStickList);

        Player.Click("stickPnl/crntStickBtn");
        // Removing the sticker puts it back among the offers, which returns the count to 4.
        Player.Click("stickPnl/removeDialog/removeBtn");
        Assert.Empty(W.getWagon(1).stickList);
        Assert.Equal(4, W.newStickList.Count);

        Player.Click("stickPnl/newStickBtns/0");
        Player.Click("stickPnl/hireDialog/hireBubble/delBtn");
        Assert.Equal(3, W.newStickList.Count);

        Player.Click("stickPnl/reloadBtn");
        Assert.Equal("Long press to reload the list.", Msg);
        var before = W.newStickList.ToList();
        Player.Hold("stickPnl/reloadBtn", 1.2f);
        Assert.Equal("List reloaded.", Msg);
        // The reload takes 1 of the 4 crystals from the two level-ups.
        Assert.Equal(3, W.stoneNum.Value);
        Assert.Equal(4, W.newStickList.Count);
        Assert.Empty(W.newStickList.Intersect(before));
    }

    [Fact]
    public void RobbersStopTheWagonAndBeatenGiveItems()
    {
        Start();
        Event("Robber", "robberPnl");
        TapWhileShown("robberPnl");
        // Beating the robbers adds items to stock, and the reward text carries an " x" count.
        Assert.Contains(" x", Player.Text("resultPnl/rewardTMP"));
        Assert.True(W.stockNum.Value > 0);
    }

    [Fact]
    public void ABreakdownRepairedDropsBoxesAndTheGoldenOneAddsACrystal()
    {
        Start();
        UnityEngine.Random.InitState(28);
        Event("Repair", "repairPnl");
        TapWhileShown("repairPnl");  // with seed 28: three boxes and a golden one, the last
        Assert.Contains("x1 get!", Player.Text("resultPnl/rewardTMP"));
        Player.Click("resultPnl/closeBtn");
        Player.Click("map/Popups/box/rewardBtn");
        // The first box adds 50 G and no crystal.
        Assert.Equal(1550, W.moneyNum.Value);
        Assert.Equal(0, W.stoneNum.Value);
        Assert.True(Player.Get<RewardBoxCtrl>("map/Popups/box#3").withStone);
        // Box#3, the golden one, adds 150 G and one crystal, then disappears.
        Player.Click("map/Popups/box#3/rewardBtn");
        Assert.Equal(1700, W.moneyNum.Value);
        Assert.Equal(1, W.stoneNum.Value);
        Assert.Null(Player.Find("map/Popups/box#3"));
    }

    // ---- rules

    [Fact]
    public void EventsLostOrGivenUpGiveNothingAndTheTripGoesOn()
    {
        Start();
        Event("Robber", "robberPnl");
        // Waiting 5 s without tapping loses the fight, and later fails the repair. The result
        // panel says so and the trip goes on.
        Player.Wait(5.1f);
        Assert.StartsWith("You Lose...", Player.Text("resultPnl/rewardTMP"));
        Assert.True(W.mainWagon.isMoving.Value);
        Player.Click("resultPnl/closeBtn");
        Event("Repair", "repairPnl");
        Player.Wait(5.1f);
        Assert.StartsWith("You Failed...", Player.Text("resultPnl/rewardTMP"));
        Assert.True(W.mainWagon.isMoving.Value);
        Player.Click("resultPnl/closeBtn");
        Event("Robber", "robberPnl");
        // Running or giving up resumes the trip without a result panel.
        Player.Click("robberPnl/runBtn");
        Assert.True(W.mainWagon.isMoving.Value);
        Event("Repair", "repairPnl");
        Player.Click("repairPnl/giveupBtn");
        Assert.True(W.mainWagon.isMoving.Value);
        Assert.False(Shown("resultPnl") || Shown("robberPnl") || Shown("repairPnl"));
        // None of the four outcomes adds stock, boxes or money.
        Assert.Equal(0, W.stockNum.Value);
        Assert.Null(Player.Find("map/Popups/box"));
        Assert.Equal(1500, W.moneyNum.Value);
    }

    [Fact]
    public void CrewFitsTheWagonsCapAndRemovalNeedsRoomInTheList()
    {
        StartMain();
        for (int i = 0; i < 3; i++) W.setCrewToWagon(3, 0);  // wagon 3 takes 2
        Assert.Equal(2, W.getWagon(3).crewList.Count);
        Assert.Equal(3, W.newCrewList.Count);
        // Reloading refills the offers to 5, so the list has no room for the crew and its removal
        // is refused.
        W.reloadCrewList();
        Player.Step();  // the panel starts
        Player.Click("crewPnl/crntCrewBtn");
        Player.Click("crewPnl/removeDialog/removeBtn");
        Assert.Equal("Crew list is full.", Msg);
        Assert.Equal(2, W.getWagon(3).crewList.Count);
        Assert.Equal(5, W.newCrewList.Count);
    }

    [Fact]
    public void StickersStopAtTheMaximumAndRemovalNeedsRoomInTheList()
    {
        StartMain();
        for (int i = 0; i < 4; i++) W.setStickToWagon(12, 0);  // wagon 12: 3 sticker slots
        Assert.Equal(GameMgr.maxStickNum, W.getWagon(12).stickList.Count);
        Assert.Single(W.newStickList);
        // Reloading refills the offers to 4, so the list has no room for the sticker and its
        // removal is refused.
        W.reloadStickList();
        Player.Step();
        Player.Click("stickPnl/crntStickBtn");
        Player.Click("stickPnl/removeDialog/removeBtn");
        Assert.Equal("Sticker list is full.", Msg);
        Assert.Equal(3, W.getWagon(12).stickList.Count);
        Assert.Equal(4, W.newStickList.Count);
        for (int i = 0; i < 2; i++) W.setStickToWagon(1, 0);  // wagon 1: one sticker slot
        Assert.Single(W.getWagon(1).stickList);
    }

    [Fact]
    public void HireCostRisesWithRarity()
    {
        // Costs by rarity 0 to 4, computed on bare attribute objects.
        int[] crew = { 1000, 5000, 10000, 100000, 500000 }, stick = { 1000, 10000, 100000, 1000000, 10000000 };
        for (int r = 0; r < 5; r++)
        {
            Assert.Equal(crew[r], new CrewAttr { rarity = r }.getHireCost());
            Assert.Equal(stick[r], new StickAttr { rarity = r }.getHireCost());
        }
    }

    [Fact]
    public void HiringOrReloadingWithoutMoneyOrCrystalsOnlySaysSo()
    {
        StartMain();  // 1,500 G, no crystals; crew 4 costs 5,000 G, sticker 1 10,000 G (seed 1)
        // Opens the crew panel for wagon 0; its buttons respond only after a Step.
        W.showCrewPnl(0, -1);
        Player.Step();  // the panel starts
        var crews = W.newCrewList.ToList();
        Player.Click("crewPnl/newCrewBtns/4");
        Player.Click("crewPnl/hireDialog/hireBubble/hireBtn");
        Assert.Equal("Not enough money.", Msg);
        Player.Hold("crewPnl/reloadBtn", 1.2f);
        Assert.Equal("Not enough crystal.", Msg);
        // Neither refusal changes the offers or the wagon's crew.
        Assert.Equal(crews, W.newCrewList);
        Assert.Empty(W.getWagon(0).crewList);

        W.showStickPnl(0, -1);
        Player.Step();
        var sticks = W.newStickList.ToList();
        Player.Click("stickPnl/newStickBtns/1");
        Player.Click("stickPnl/hireDialog/hireBubble/stickBtn");
        Assert.Equal("Not enough money.", Msg);
        Player.Hold("stickPnl/reloadBtn", 1.2f);
        Assert.Equal("Not enough crystal.", Msg);
        Assert.Equal(sticks, W.newStickList);
        Assert.Empty(W.getWagon(0).stickList);
        // All four refusals leave money untouched.
        Assert.Equal(1500, W.moneyNum.Value);
    }
}

/*
 * Drives the main scene through clicks, waits and debug-menu commands to check trip events, ad and
 * crystal bonuses, store purchases, the help language, sound volumes and the debug menu. It then
 * tests the save-slot rules, table parsing and capped sums more directly. Travel clicks a town
 * button by its index and then presses go on the travel panel. Stones reads the crystal count from
 * WagonMgr. Tests that click through the HUD first close the help panel shown at start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesAndSaveTests : GameTest
{
    void Travel(int town)
    {
        Player.Click("map/townBtnParents/" + town);
        Player.Click("map/travelInfoPnl/goBtn");
    }

    int Stones() { return WagonMgr.Instance.stoneNum.Value; }

    [Fact]
    public void ATripEventWithNoAdLoadedFindsALittleMoney()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
        Random.InitState(55);  // this trip draws the interstitial event
        Travel(1);
        Player.Wait(3f);
        // 1,510 is the starting 1,500 plus the 10 gold found. The 1,500 start is also what the
        // deleted-slot test below loads back.
        Assert.Equal("You found money.\n10Gold", Player.Text("interstitialPnl/msgTMP"));
        Assert.Equal("1,510", Player.Text("HUD/moneyTMP"));
        // The trip is held while the panel is open and goes on once it is closed.
        Assert.False(WagonMgr.Instance.mainWagon.isMoving.Value);
        Player.Click("interstitialPnl/closeBtn");
        Assert.False(Player.Find("interstitialPnl").activeSelf);
        Assert.True(WagonMgr.Instance.mainWagon.isMoving.Value);
    }

    [Fact]
    public void BonusesOfferSpeedOnDepartureAndCapacityOnArrivalForACrystal()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
        Travel(1);
        Assert.Equal("Speed up?", Player.Text("HUD/adBtn/adTMP"));
        Player.Click("HUD/adBtn");
        // With no ad loaded, watching is disabled, so crystals are the only way to pay.
        Assert.False(Player.Get<Button>("adPnl/adBtn").interactable);
        Assert.EndsWith("Not ready", Player.Text("adPnl/adBtn/watchAdTMP"));
        // The game starts with no crystals, so this first try fails. After two are added, one is
        // spent, leaving 1.
        Player.Click("adPnl/stoneBtn");
        Assert.Equal("Not enough crystal.", Player.Text("msgPnl/bgPnl/msgTMP"));
        WagonMgr.Instance.addStone(2);
        Player.Click("adPnl/stoneBtn");
        Assert.Equal(1, Stones());
        Assert.True(WagonMgr.Instance.mainWagon.isFast.Value);
        Assert.Contains("Speed up <size=140%>03:00", Player.Text("HUD/bonusTMP"));
        Player.Wait(61f);
        // The speed bonus runs 03:00, so after 61 s it reads 01:59 (180 − 61 = 119 s).
        Assert.Contains("Speed up <size=140%>01:59", Player.Text("HUD/bonusTMP"));

        Player.Click("map/Wagons/wagon");
        Assert.Equal(1, TownMgr.Instance.crntTownID);
        // At town 1 the same HUD button offers capacity instead of speed.
        Assert.Equal("More capacity?", Player.Text("HUD/adBtn/adTMP"));
        Player.Click("HUD/adBtn");
        Player.Click("adPnl/stoneBtn");
        Assert.Equal(0, Stones());
        // Spending the second crystal leaves 0 crystals, shows a capacity of 60 after the slash
        // and starts a 05:00 bonus.
        Assert.EndsWith("/ 60", Player.Text("HUD/stockTMP"));
        Assert.Contains("Cap x2 <size=140%>05:00", Player.Text("HUD/bonusTMP"));
        Player.Gui("Big");  // again while it runs: still twice the capacity
        Assert.EndsWith("/ 60", Player.Text("HUD/stockTMP"));
    }

    [Fact]
    public void AnUnpaidStoreAddsNoCrystals()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
        Player.Click("HUD/IAPBtn");
        Assert.Equal("In-App Purchase", Player.Text("IAPPnl/labelTMP"));
        Player.Click("IAPPnl/buyBtns/0");
        // GameTest leaves StoreStandIn.Paid false, so buying the first product fails and the
        // crystal count stays at 0.
        Assert.Contains("Purchase of mttier01 failed", log.ToString());
        Assert.Equal("0", Player.Text("HUD/stoneTMP"));
    }

    [Fact]
    public void APaidPurchaseAddsTheProductsCrystals()
    {
        UnityEngine.Purchasing.StoreStandIn.Paid = true;
        StartMain();
        Player.Click("helpPnl/closeBtn");
        Player.Click("HUD/IAPBtn");
        // These are the crystals each product adds, by button index. Starting from 0 they total 10
        // + 84 + 440 + 980 = 1,514.
        int[] adds = { 10, 84, 440, 980 };
        for (int i = 0; i < 4; i++)
        {
            int before = Stones();
            Player.Click("IAPPnl/buyBtns/" + i);
            Assert.Equal(before + adds[i], Stones());
        }
        Assert.Equal("1,514", Player.Text("HUD/stoneTMP"));
    }

    [Fact]
    public void HelpShowsHowToPlayInTheChosenLanguage()
    {
        // Each case gives the language toggle to click, a heading the help must show and one it
        // must not. Player.Reset starts each case again from a fresh title scene.
        foreach (var (tgl, shown, hidden) in new[] { ("0", "遊び方", "How to play"), ("1", "How to play", "遊び方") })
        {
            Player.Reset();
            Player.LoadScene("title");
            Player.Step();
            Player.Click("langTgl/" + tgl);
            Player.Click("startBtn");
            Player.Wait(1f);
            Player.Click("helpPnl/closeBtn");
            Player.Click("HUD/helpBtn");
            string help = Player.Show("helpPnl");
            Assert.Contains(shown, help);
            Assert.DoesNotContain(hidden, help);
        }
    }

    [Fact]
    public void BgmPlaysFromTheStartActionsSoundAndSlidersSetTheVolumes()
    {
        StartMain();
        Player.Wait(1f);
        // Music starts at volume 0.5 before any slider is moved.
        Assert.Contains("sound: bgm (volume 0.5)", log.ToString());
        Player.Click("helpPnl/closeBtn");
        // Only log text written after this point is searched, so the Ui sound found comes from the
        // trade button.
        int n = log.ToString().Length;
        Player.Click("HUD/tradeBtn");
        Assert.Contains("sound: Ui", log.ToString().Substring(n));
        Player.Click("tradePnl/closeBtn");
        Player.Click("HUD/settingBtn");
        Player.Slide("settingPnl/bgmSlider", 0.2f);
        Player.Slide("settingPnl/soundSlider", 0.8f);
        Assert.Equal(0.2f, Player.Get<AudioSource>("AudioMgr/bgmAS").volume);
        // Each of the four sound sources takes the sound slider's value, while the music source
        // takes the other slider's.
        for (int i = 0; i < 4; i++) Assert.Equal(0.8f, Player.Get<AudioSource>("AudioMgr/soundASs/" + i).volume);
    }

    [Fact]
    public void TheDebugMenuButtonsDoWhatTheySay()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
        WagonMgr w = WagonMgr.Instance;
        Travel(1);
        Player.Gui("fastTravel");
        Assert.Equal(1, TownMgr.Instance.crntTownID);

        long money = w.moneyNum.Value;
        Player.Gui("nextLv");
        // Both expected values are read after the command, so they belong to whatever level the
        // wagon has at that point.
        Assert.Equal(w.getNextExp(), w.expNum.Value);
        Assert.Equal(money + w.getNextLvupCost(), w.moneyNum.Value);

        Player.Gui("idleMoney");
        Assert.Equal(w.getIdleMoneyLimit(), w.idleMoneyNum.Value);
        Assert.True(Player.Find("HUD/idleMoneyBtn/idleMoneyArrowImg").activeSelf);

        List<TownAttr> towns = TownMgr.Instance.townList.Take(4).ToList();
        // At least one of the first four flags of the first four towns starts false, which lets
        // the command be seen setting them all.
        Assert.False(towns.All(t => t.itemFlagList.Take(4).All(f => f)));
        Player.Gui("itemFlag");
        Assert.True(towns.All(t => t.itemFlagList.Take(4).All(f => f)));

        Player.Gui("stone");
        // Crystals started at 0, so the stone command leaves 100.
        Assert.Equal("100", Player.Text("HUD/stoneTMP"));
        Player.Wait(2f);  // its save ends
        Player.Gui("Big");
        Player.Gui("Fast");
        Assert.True(w.mainWagon.isBig.Value && w.mainWagon.isFast.Value);
        Assert.Contains("Cap x2", Player.Text("HUD/bonusTMP"));
        Assert.Contains("Speed up", Player.Text("HUD/bonusTMP"));

        money = w.moneyNum.Value;
        Player.Gui("interstitial");
        Assert.True(Player.Find("interstitialPnl").activeSelf);
        // The forced event pays the same 10 gold as the drawn one.
        Assert.Equal(money + 10, w.moneyNum.Value);
        Player.Click("interstitialPnl/closeBtn");

        Player.Gui("debug False");
        Player.Gui("banner True");
        // With debug off, asking for the banner leaves bannerIsOn false.
        Assert.False(DebugMgr.Instance.bannerIsOn);
        Player.Gui("banner False");
        Assert.Contains("Banner ad", log.ToString());

        money = w.moneyNum.Value;
        Player.Gui("GoldBox");
        Player.Click("map/Popups/box/rewardBtn");
        // The gold box reward pays 999 money and one crystal, taking 100 crystals to 101.
        Assert.Equal(money + 999, w.moneyNum.Value);
        Assert.Equal(101, Stones());

        Player.Wait(1f);
        Player.Gui("stoneData");
        // All three slots hold 101, as a crystal change is written to every slot. Removing \r lets
        // the check pass with either line ending.
        Assert.Contains("stoneNum\nslot0 : 101\nslot1 : 101\nslot2 : 101", log.ToString().Replace("\r", ""));

        Player.Gui("delete SaveData");
        float t0 = Time.time;
        Player.Wait(5f);
        Assert.True(Time.time - t0 < 1f);  // the game quit
        // None of the three slot files is left after the delete command.
        for (int i = 0; i < 3; i++) Assert.False(ES2.Exists("save0" + i));
    }

    // ---- rules

    [Fact]
    public void TheNewestSlotLoadsAndSavesGoToTheFollowingSlotsInTurn()
    {
        // Slot 1 has the newest stamp, 300, so its money of 2000 is what loads.
        long[] stamps = { 100, 300, 200 };
        for (int i = 0; i < 3; i++)
        {
            ES2.Save<long>(stamps[i], "save0" + i + "?tag=timeStamp");
            ES2.Save<long>(1000 * (i + 1), "save0" + i + "?tag=moneyNum");
        }
        StartMain();
        Assert.Equal(2000, WagonMgr.Instance.moneyNum.Value);
        // Saves then go round from the slot after the newest: 2, 0, 1, then 2 again.
        foreach (int slot in new[] { 2, 0, 1, 2 })
        {
            // Adding 1 on each pass makes the money unique, so only the slot just written can hold
            // it.
            WagonMgr.Instance.addMoney(1);
            long money = WagonMgr.Instance.moneyNum.Value;
            Assert.True(SaveMgr.Instance.safeSave());
            Assert.False(SaveMgr.Instance.safeSave());  // one save at a time
            Player.Wait(1f);
            for (int i = 0; i < 3; i++) Assert.Equal(i == slot, ES2.Load<long>("save0" + i + "?tag=moneyNum") == money);
        }
        // The latest save's stamp ends above 300, the old newest.
        Assert.True(SaveMgr.Instance.tGetTimeStamp(2) > 300);
    }

    [Fact]
    public void CrystalsGoToEverySlotAndADeletedSlotIsPassedOverOnLoad()
    {
        StartMain();
        WagonMgr.Instance.addStone(7);  // saves into save01
        Player.Wait(1f);
        for (int i = 0; i < 3; i++) Assert.Equal(7, ES2.Load<int>("save0" + i + "?tag=stoneNum"));
        WagonMgr.Instance.addMoney(500);
        SaveMgr.Instance.safeSave();  // save02
        Player.Wait(1f);

        SaveMgr.Instance.deleteSaveData(2);
        // Slot 3 is outside 0 to 2, so it is only logged as wrong.
        SaveMgr.Instance.deleteSaveData(3);
        Assert.Contains("delete slot:2", log.ToString());
        Assert.Contains("wrong slot:3", log.ToString());
        Assert.False(ES2.Exists("save02"));
        // A deleted slot reads back a zero stamp, which keeps it from being the newest.
        Assert.Equal(0, SaveMgr.Instance.tGetTimeStamp(2));

        Restart();
        // With save02 gone, the newest slot left is save01. It was written by addStone before the
        // 500 was added, so the starting 1500 loads along with the 7 crystals.
        Assert.Equal(1500, WagonMgr.Instance.moneyNum.Value);
        Assert.Equal(7, Stones());
    }

    [Fact]
    public void ItemsAndTownFlagsComeBackFromTheSave()
    {
        ES2.Save<ItemAttr>(new List<ItemAttr> { new ItemAttr { itemID = 5, itemQty = 12, itemCost = 340 } }, "save00?tag=itemList");
        ItemAttr item = ES2.LoadList<ItemAttr>("save00?tag=itemList")[0];
        Assert.Equal((5, 12, 340), (item.itemID, item.itemQty, item.itemCost));

        TownAttr town = new TownAttr { townName = "x" };
        // Two flags far apart are set, so the whole list has to come back, not just its start.
        town.itemFlagList[3] = town.itemFlagList[23] = true;
        ES2.Save<TownAttr>(new List<TownAttr> { town }, "save00?tag=townList");
        TownAttr loaded = ES2.LoadList<TownAttr>("save00?tag=townList")[0];
        Assert.Equal(town.itemFlagList, loaded.itemFlagList);
        Assert.Null(loaded.townName);  // only the flags are saved
    }

    [Fact]
    public void ABadTableCellLoadsAsZeroAndAnUnknownTextKeyShowsDashes()
    {
        // The cells after "t" are read as _uid, _spriteID, _name, an unchecked column and
        // _priceList; row[4] below is the last of these.
        var row = new Google2u.TownDataRow("t", "x1", "7", "町||Town ", "a|b", "10,x,30");
        // x1 does not parse, so _uid falls back to 0 and a conversion failure is logged.
        Assert.Equal(0, row._uid);
        Assert.Equal(7, row._spriteID);
        // The names split at |, dropping the empty piece and trimming the trailing space.
        Assert.Equal(new List<string> { "町", "Town" }, row._name);
        // The bad x in the price list becomes 0, while 10 and 30 are kept.
        Assert.Equal(new List<int> { 10, 0, 30 }, row._priceList);
        Assert.Contains("Failed To Convert _uid string: x1", log.ToString());
        Assert.Contains("Failed To Convert _priceList string: x", log.ToString());
        Assert.Equal("町|Town", row.GetStringData("name"));  // list columns read back as the sheet writes them
        Assert.Equal("10,0,30", row[4]);
        // The generated tables give the same joined form for their first rows.
        Assert.Equal("リンゴ|Apple", Google2u.ItemData.Instance.Rows[0][2]);
        Assert.Equal("ボロワゴン|Used wagon", Google2u.WagonData.Instance.Rows[0].GetStringData("name"));

        StartMain();
        // An unknown key gives three dashes and a log line that names it.
        Assert.Equal("---", DBMgr.Instance.getStr("noSuchKey"));
        Assert.Contains("noSuchKey is not a member", log.ToString());
    }

    [Fact]
    public void SumsStopAtTheMaximumInsteadOfOverflowing()
    {
        Assert.Equal(5, GameMgr.tSumInt(2, 3));
        // int.MaxValue + 1 would wrap to int.MinValue; the sum stays at int.MaxValue instead, and
        // long behaves the same way below.
        Assert.Equal(int.MaxValue, GameMgr.tSumInt(int.MaxValue, 1));
        Assert.Equal(5L, GameMgr.tSumLong(2, 3));
        Assert.Equal(long.MaxValue, GameMgr.tSumLong(long.MaxValue - 1, 2));
    }
}

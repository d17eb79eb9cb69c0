/*
 * Drives the title and main scenes through the Player helper by clicking UI paths and advancing
 * time with Wait, then checks on-screen text, active objects and manager singletons. The tests
 * cover a first game from the title to a profitable sale, the language toggle and how it is saved
 * to all three slots, and the title wagon's sway. They also cover fresh and continued saves, the
 * order in which autosave uses the slots, travel timing and what travel blocks, the town info and
 * price filter panels, and map zoom.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartAndMapTests : GameTest
{
    /// <summary>
    /// Exact text the message panel shows when trade or a new trip is tried while the main wagon is
    /// moving.
    /// </summary>
    const string Traveling = "Now traveling...";
    /// <summary>
    /// Reads the shared message panel, where refusals and profit notices appear.
    /// </summary>
    static string Msg() { return Player.Text("msgPnl/bgPnl/msgTMP"); }
    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so this checks that the object is
    /// really shown and not just enabled on its own.
    /// </summary>
    static bool Active(string path) { return Player.Find(path).activeInHierarchy; }
    /// <summary>
    /// The wagon these tests travel with, whose isMoving and nextTownID show the trip state.
    /// </summary>
    static WagonActorCtrl Wagon() { return WagonMgr.Instance.mainWagon; }

    [Fact]
    public void TheReadmeExamplePlaysANewGame()
    {
        Player.LoadScene("title");
        // Toggle 1 is English, so the later text checks are in English.
        Player.Click("langTgl/1");
        Player.Click("startBtn");
        // The wait lets the main scene finish loading before the HUD is read.
        Player.Wait(1f);
        Assert.Equal("1,500", Player.Text("HUD/moneyTMP"));
        Assert.True(Active("helpPnl"));
        Player.Click("helpPnl/closeBtn");
        Player.Click("HUD/tradeBtn");
        // Unit toggle 1 buys 10 at a time, so the stock reads 10 of the 30 capacity.
        Player.Click("tradePnl/unitTglParent/1");
        Player.Click("tradePnl/sellBtnParent/0");
        Assert.Equal("10<size=80%> / 30", Player.Text("tradePnl/stockTMP"));
        Player.Click("tradePnl/closeBtn");
        Player.Click("map/townBtnParents/1");
        Player.Click("map/travelInfoPnl/goBtn");
        // Clicking the moving wagon makes it arrive at once, so the sale happens in town 1 without
        // waiting.
        Player.Click("map/Wagons/wagon");
        Player.Click("HUD/tradeBtn");
        Player.Click("tradePnl/stockBtnParent/0");
        // Ten apples bought at 17 in town 0 sell for 18 in town 1: 1,330 + 180 = 1,510, a profit
        // of 10.
        Assert.Equal("1,510", Player.Text("HUD/moneyTMP"));
        Assert.Equal("You get a profit +10", Msg());
    }

    [Fact]
    public void LanguageIsSavedInEverySlotAndShownOnTheNextStart()
    {
        Player.LoadScene("title");
        Player.Step();
        Assert.True(Player.Get<Toggle>("langTgl/1").isOn);  // nothing saved: English
        Player.Click("langTgl/0");
        Assert.False(Player.Get<Toggle>("langTgl/1").isOn);
        Assert.StartsWith("アプリ", Player.Text("infoTMP"));
        // Choosing a language writes it under the crntLang tag of every save slot, not only the
        // active one.
        foreach (string slot in new[] { "save00", "save01", "save02" })
            Assert.Equal(LangType.ja, ES2.Load<LangType>(slot + "?tag=crntLang"));

        Player.Reset();
        Player.LoadScene("title");
        Player.Step();
        // After Reset the title loads again with the Japanese toggle on, so the choice was read
        // back from the save.
        Assert.True(Player.Get<Toggle>("langTgl/0").isOn);
        Assert.False(Player.Get<Toggle>("langTgl/1").isOn);
        Assert.StartsWith("アプリ", Player.Text("infoTMP"));
        Player.Click("langTgl/1");
        Assert.StartsWith("You will lose", Player.Text("infoTMP"));
        // Switching back changes the setting SaveMgr reports as well as the text.
        Assert.Equal(LangType.en, SaveMgr.Instance.getLangSetting());
    }

    [Fact]
    public void StartButtonLoadsTheMainSceneAndTheWagonSways()
    {
        Player.LoadScene("title");
        // Clicking the image starts the sway. The x position stays within 1 to 39 on the way out
        // and on the way back, and the two samples differ, so it really moves.
        Player.Click("wagonImg");
        Transform img = Player.Find("wagonImg").transform;
        Player.Wait(1f);
        float x1 = img.localPosition.x;
        Assert.InRange(x1, 1f, 39f);
        Player.Wait(2f);
        Assert.InRange(img.localPosition.x, 1f, 39f);  // on its way back
        Assert.NotEqual(x1, img.localPosition.x);

        Player.Click("startBtn");
        // The title objects are gone and the HUD exists as soon as the click returns, but isLoaded
        // only turns true after a further wait.
        Assert.Null(Player.Find("startBtn"));
        Assert.NotNull(Player.Find("HUD/moneyTMP"));
        Player.Wait(1f);
        Assert.True(GameMgr.Instance.isLoaded.Value);
    }

    [Fact]
    public void NewGameStartsFreshAndALaterStartContinuesTheSave()
    {
        StartMain();
        Assert.Equal("1,500", Player.Text("HUD/moneyTMP"));
        Assert.Equal("1", Player.Text("HUD/traderLvTMP"));
        Assert.True(Active("map/townBtnParents/3"));
        Assert.False(Active("map/townBtnParents/4"));
        // A new game opens items 0 to 3, sits in wagon 0, and offers 5 crews and 4 stickers.
        Assert.Equal(3, WagonMgr.Instance.unlockedItemID);
        Assert.Equal(0, WagonMgr.Instance.crntWagonID);
        Assert.Equal(5, WagonMgr.Instance.newCrewList.Count);
        Assert.Equal(4, WagonMgr.Instance.newStickList.Count);
        Assert.True(Active("helpPnl/enHelpPnl"));  // nothing saved: English
        Assert.False(Active("loadingPnl"));
        Player.Wait(0.5f);
        // The inherited log must record the bgm sound within half a second of the start.
        Assert.Contains("sound: bgm", log.ToString());

        Player.Gui("nextLv");  // experience full, +1,000 G
        Player.Wait(10.5f);    // autosave into slot 1
        Restart();
        // Restart continues from the autosaved slot. The 1,000 G bonus shows in 2,500, and the
        // help panel seen on the new game stays hidden.
        Assert.Equal("2,500", Player.Text("HUD/moneyTMP"));
        Assert.False(Active("helpPnl"));
        Assert.False(Active("loadingPnl"));
    }

    [Fact]
    public void AutosaveTakesTheSlotsInTurnAndCrystalsGoIntoEverySlot()
    {
        StartMain();
        // After 11 s exactly one autosave has run, and it went into slot 1, so slots 0 and 2 still
        // have no timestamp.
        Player.Wait(11f);
        Assert.True(SaveMgr.Instance.tGetTimeStamp(1) > 0);
        Assert.Equal(0, SaveMgr.Instance.tGetTimeStamp(0) + SaveMgr.Instance.tGetTimeStamp(2));
        Player.Gui("stone");  // +100 crystals, saved at once into slot 2
        Player.Wait(1f);
        Assert.True(SaveMgr.Instance.tGetTimeStamp(2) > 0);
        // Crystals are written into every slot, so loading any slot keeps them.
        foreach (string slot in new[] { "save00", "save01", "save02" })
            Assert.Equal(100, ES2.Load<int>(slot + "?tag=stoneNum"));
        // The next autosave goes to slot 0, after the crystal save in slot 2.
        Player.Wait(10f);
        Assert.True(SaveMgr.Instance.tGetTimeStamp(0) > 0);
    }

    [Fact]
    public void TravelTakesDistanceOverSpeedAndBlocksTradeAndNewTrips()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
        Player.Click("map/townBtnParents/1");
        Assert.True(Active("map/travelInfoPnl"));
        Assert.Equal("The second largest city in the world.", Player.Text("map/travelInfoPnl/infoTMP"));
        UnityEngine.Random.InitState(2);  // no event on this trip
        Player.Click("map/travelInfoPnl/goBtn");
        Assert.False(Active("map/travelInfoPnl"));
        Assert.True(Wagon().isMoving.Value);

        // During the trip, trade is refused with the travelling message and the trade panel stays
        // closed.
        Player.Click("HUD/tradeBtn");
        Assert.Equal(Traveling, Msg());
        Assert.False(Active("tradePnl"));
        Player.Click("msgPnl");
        // After the message is closed, a second trip is refused as well, and the wagon keeps town
        // 1 as its destination.
        Player.Click("map/townBtnParents/2");
        Player.Click("map/travelInfoPnl/goBtn");
        Assert.Equal(Traveling, Msg());
        Assert.Equal(1, Wagon().nextTownID);

        Player.Wait(5f);  // 120 apart at speed 20: 6 s
        // At 5 s the current town is still 0, because it changes only on arrival at 6 s.
        Assert.Equal(0, TownMgr.Instance.crntTownID);
        Player.Wait(1f);
        Assert.False(Wagon().isMoving.Value);
        Assert.Equal(1, TownMgr.Instance.crntTownID);
        // On arrival the marker moves onto town 1's button.
        Assert.Equal(Player.Find("map/townBtnParents/1").transform.localPosition, TownMgr.Instance.markerObj.localPosition);

        // A trip from town 1 back to town 0 that is ended by clicking the wagon arrives at once.
        Player.Click("map/townBtnParents/0");
        Player.Click("map/travelInfoPnl/goBtn");
        Player.Click("map/Wagons/wagon");
        Assert.False(Wagon().isMoving.Value);
        Assert.Equal(0, TownMgr.Instance.crntTownID);
    }

    [Fact]
    public void TownInfoShowsPricesAndTheGapToTheCurrentTown()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
        Player.Click("map/townBtnParents/1");
        Player.Click("map/travelInfoPnl/infoBtn");
        Assert.True(Active("townInfoPnl"));
        Assert.StartsWith("Konana", Player.Text("townInfoPnl/infoTMP"));
        // Another town's prices show the gap to the current town in brackets: Konana's apples at
        // 18 against 17 here show a green (1), and a red bracket marks a gap the other way.
        Assert.Equal("Apple\n18 <#00aa00>(1)</color>", Player.Text("townInfoPnl/sellBtns/0/priceTMP"));
        Assert.Equal("Fish\n30 <#ff3300>(2)</color>", Player.Text("townInfoPnl/sellBtns/1/priceTMP"));
        // The third sell button is disabled in this town.
        Assert.False(Player.Get<Button>("townInfoPnl/sellBtns/2").interactable);
        Player.Click("townInfoPnl/closeBtn");

        // The HUD button opens the same panel for the current town, where prices carry no bracket.
        Player.Click("HUD/townInfoBtn");
        Assert.StartsWith("Aomo", Player.Text("townInfoPnl/infoTMP"));
        Assert.Equal("Apple\n17", Player.Text("townInfoPnl/sellBtns/0/priceTMP"));
    }

    [Fact]
    public void PriceFilterShowsUpToFourItemsOnEveryTown()
    {
        StartMain();
        WagonMgr.Instance.unlockedItemID = 4;  // five items to choose from
        Player.Click("helpPnl/closeBtn");
        Player.Click("HUD/filterBtn");
        Player.Click("filterPnl/FilterTgls/0");
        Player.Click("filterPnl/FilterTgls/1");
        // Filters 0 and 1 pick apples and fish. Each line starts with the item's sprite, ???
        // stands where the town shows no price, and the bracket is the gap to the current town.
        Assert.Equal("<sprite=64>17\n<sprite=65>???", Player.Text("map/townBtnParents/0/infoTMP"));
        Assert.Equal("<sprite=64>18 <#00dd00>(1)</color>\n<sprite=65>30", Player.Text("map/townBtnParents/1/infoTMP"));

        // Turning on filters 2 to 4 tries a fifth item. The last click is refused, which leaves
        // IDs 0 to 3 and a count of 4 of 4.
        for (int i = 2; i <= 4; i++) Player.Click("filterPnl/FilterTgls/" + i);
        Assert.False(Player.Get<Toggle>("filterPnl/FilterTgls/4").isOn);
        Assert.Equal(new[] { 0, 1, 2, 3 }, TownMgr.Instance.filterIDs);
        Assert.EndsWith("4<size=80%> / 4", Player.Text("filterPnl/filterTMP"));
        // Town 3 lists four lines, one for each filtered item.
        Assert.Equal(4, Player.Text("map/townBtnParents/3/infoTMP").Split('\n').Length);
    }

    [Fact]
    public void ZoomButtonsScaleTheMapWithinItsLimits()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
        Transform map = Player.Find("map").transform;
        // Each zoom step changes the scale by 0.1 and is animated, so the test waits before
        // reading it: two steps down give 0.8, three up stop at the 1.0 limit, and one down from
        // there gives 0.9.
        Player.Click("HUD/scaleDownBtn");
        Player.Click("HUD/scaleDownBtn");
        Player.Wait(0.5f);
        Assert.Equal(0.8f, map.localScale.x, 3);
        Player.Click("HUD/scaleUpBtn");
        Player.Click("HUD/scaleUpBtn");
        Player.Click("HUD/scaleUpBtn");
        Player.Wait(0.5f);
        Assert.Equal(1f, map.localScale.x, 3);
        Player.Click("HUD/scaleDownBtn");
        Player.Wait(0.5f);
        Assert.Equal(0.9f, map.localScale.x, 3);
    }
}

/*
 * Checks that game state survives the save files. A wagon with one crew member and one sticker is
 * written to a tagged key of slot save00 and read back from it. Slider volumes and the stock left
 * after a sale come back when the scene is left and the main scene is loaded again from the saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void WagonWithCrewAndStickerComesBackFromTheSave()
    {
        WagonAttr wagon = new WagonAttr { wagonUID = 3, crntTown = 5, crewCap = 2, stickCap = 1 };
        wagon.setCrew(new CrewAttr { crewID = 7, rarity = 2, exStats = new[] { 1, 2, 3, 4, 5 } });
        wagon.setStick(new StickAttr { stickID = 4, rarity = 1, exStats = new[] { 0, 6, 0, 0, 9 } });

        // The list is written and read under the same file and tag. The asserts then compare each
        // built field with its loaded copy, including the exStats arrays element by element.
        ES2.Save<WagonAttr>(new List<WagonAttr> { wagon }, "save00?tag=wagonList");
        WagonAttr loaded = ES2.LoadList<WagonAttr>("save00?tag=wagonList")[0];

        Assert.Equal(3, loaded.wagonUID);
        Assert.Equal(5, loaded.crntTown);
        Assert.Equal(7, loaded.crewList[0].crewID);
        Assert.Equal(2, loaded.crewList[0].rarity);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, loaded.crewList[0].exStats);
        Assert.Equal(4, loaded.stickList[0].stickID);
        Assert.Equal(1, loaded.stickList[0].rarity);
        Assert.Equal(new[] { 0, 6, 0, 0, 9 }, loaded.stickList[0].exStats);
    }

    [Fact]
    public void VolumesAreKeptAcrossARestart()
    {
        StartMain();
        Player.Click("HUD/settingBtn");
        Player.Slide("settingPnl/bgmSlider", 0.2f);
        Player.Slide("settingPnl/soundSlider", 0.8f);

        Restart();
        // Right after the restart, the log shows the music started at the saved 0.2, before the
        // settings panel is opened again.
        Assert.Contains("sound: bgm (volume 0.2)", log.ToString());
        Player.Click("HUD/settingBtn");
        Assert.Equal(0.2f, Player.Get<Slider>("settingPnl/bgmSlider").value);
        Assert.Equal(0.8f, Player.Get<Slider>("settingPnl/soundSlider").value);
    }

    [Fact]
    public void AContinuedGameShowsTheStockItHolds()
    {
        StartMain();
        Player.Click("helpPnl/closeBtn");
        Player.Click("HUD/tradeBtn");
        Player.Click("tradePnl/unitTglParent/1");
        Player.Click("tradePnl/sellBtnParent/0");
        Player.Wait(10.5f);  // the autosave

        Restart();
        // The stock text must begin with the count 10, followed by a markup tag.
        Assert.StartsWith("10<", Player.Text("HUD/stockTMP"));
    }
}

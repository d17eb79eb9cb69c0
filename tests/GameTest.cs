using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays on a fresh engine, with the scenes registered as the program registers them, its own
// save folder and a seeded Random; a test fails when the game logged an exception.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Player.Reset();
        Player.Out = log;
        Application.persistentDataPath = saveDir;
        UnityEngine.Purchasing.StoreStandIn.Paid = false;
        UnityEngine.Random.InitState(1);
        Program.RegisterScenes();
        ES2Init.Init();
    }

    // Loads the main scene and runs until the save is loaded and the game has started.
    protected void StartMain()
    {
        Player.LoadScene("main");
        Player.Wait(1f);
        Assert.True(GameMgr.Instance.isLoaded.Value);
    }

    // Leaves the scene as the program would on quitting, then loads the main scene again from the saves.
    protected void Restart()
    {
        Player.Reset();
        StartMain();
    }

    public void Dispose()
    {
        Player.Reset();
        if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
        Assert.DoesNotContain("Exception", log.ToString());
    }
}

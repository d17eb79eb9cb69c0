/*
 * Draws an IMGUI overlay of developer buttons and a frame-rate readout over the game. Each OnGUI
 * pass rebuilds the button style, refreshes the FPS label and draws the two toggle buttons in the
 * top corners. It then draws the bottom test rows or the top debug rows, depending on the flags
 * those toggles flip. Buttons sit on a grid of five columns, each a fifth of w wide, and rows a
 * twentieth of h tall, and each press calls straight into a manager singleton.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugMgr : SingletonMonoBehaviour<DebugMgr>
{
    /// <summary>
    /// These are static initializers, so they capture the screen size once, when the class is first
    /// initialized, and every rectangle below scales from those values.
    /// </summary>
    public static float w = Screen.width;
    public static float h = Screen.height;

    static readonly System.Random random = new System.Random();

    GUIStyle guiStyle;
    float stepTimer;
    float fps;

    [SerializeField] bool debugIsActive;
    [SerializeField] bool testIsActive = true;

    public int unlock = 2;
    public bool bannerIsOn = true;

    void OnGUI()
    {
        stepTimer += Time.deltaTime;

        // GUI.skin can only be used inside OnGUI, so the style is built here from the button skin
        // and passed to every button drawn in this pass.
        guiStyle = new GUIStyle(GUI.skin.button);
        guiStyle.fontSize = 30;

        debugShowFrameRate();
        debugShowTestBtn();
        debugShowDebugBtn();
        
        // The toggles are drawn first, so a flag flipped by a click is already read by these
        // checks in the same call.
        if (testIsActive) debugShowTestBtns();
        if (debugIsActive) debugShowDebugBtns();
    }

    void Start()
    {
    }

    public void debugShowTestBtns()//テスト用ボタン
    {
        if (GUI.Button(new Rect(w * 0f, h * 0.9f, w * 0.2f, h * 0.05f), "fastTravel", guiStyle))
        {
            WagonMgr.Instance.mainWagon.completeMainWagon();
        }
        if (GUI.Button(new Rect(w * 0.2f, h * 0.9f, w * 0.2f, h * 0.05f), "nextLv", guiStyle))
        {
            // Grants exactly the experience reported by getNextExp, then exactly the money
            // reported by getNextLvupCost.
            WagonMgr.Instance.addExp(WagonMgr.Instance.getNextExp());
            WagonMgr.Instance.addMoney(WagonMgr.Instance.getNextLvupCost());
        }
        if (GUI.Button(new Rect(w * 0.4f, h * 0.9f, w * 0.2f, h * 0.05f), "idleMoney", guiStyle))
        {
            WagonMgr.Instance.addIdleMoney(WagonMgr.Instance.getIdleMoneyLimit());
        }
        if (GUI.Button(new Rect(w * 0.6f, h * 0.9f, w * 0.2f, h * 0.05f), "itemFlag", guiStyle))//全アイテム発見テスト
        {
            // Both bounds are inclusive: with unlockedTownID 2 and unlockedItemID 4, this sets
            // flags 0 to 4 in towns 0, 1 and 2 and leaves later towns and items untouched.
            for (int i = 0; i <= TownMgr.Instance.unlockedTownID; i++)
            {
                for (int j = 0; j <= WagonMgr.Instance.unlockedItemID; j++)
                {
                    TownMgr.Instance.townList[i].itemFlagList[j] = true;
                }
            }

        }
        if (GUI.Button(new Rect(w * 0.8f, h * 0.9f, w * 0.2f, h * 0.05f), "stone", guiStyle))
        {
            WagonMgr.Instance.addStone(100);
        }
        if (GUI.Button(new Rect(w * 0f, h * 0.95f, w * 0.2f, h * 0.05f), "Big", guiStyle))
        {
            WagonMgr.Instance.doBigWagon();
        }
        if (GUI.Button(new Rect(w * 0.2f, h * 0.95f, w * 0.2f, h * 0.05f), "Fast", guiStyle))
        {
            WagonMgr.Instance.doFastWagon();
        }
        if (GUI.Button(new Rect(w * 0.4f, h * 0.95f, w * 0.2f, h * 0.05f), "interstitial", guiStyle))
        {
            WagonMgr.Instance.showInterstitialPnl(false);
        } 
        if (GUI.Button(new Rect(w * 0.6f, h * 0.95f, w * 0.2f, h * 0.05f), "Robber", guiStyle))
        {
            // Robber and Repair pass the same first two arguments to setRandomEvent and differ
            // only in the last one, 0 or 1.
            WagonMgr.Instance.setRandomEvent(0f, 1f, 0);
        }
        if (GUI.Button(new Rect(w * 0.8f, h * 0.95f, w * 0.2f, h * 0.05f), "Repair", guiStyle))
        {
            WagonMgr.Instance.setRandomEvent(0f, 1f, 1);
        }
    }

    public void debugShowDebugBtns()//デバッグ用ボタン
    {
        if (GUI.Button(new Rect(w * 0f, h * 0.05f, w * 0.2f, h * 0.05f), "delete\nSaveData", guiStyle))
        {
            // Save data is deleted before quitApp runs; in the Editor, Application.Quit has no
            // effect, so play continues there.
            SaveMgr.Instance.deleteAllSaveData();
            GameMgr.Instance.quitApp();
        }

        if (GUI.Button(new Rect(w * 0.2f, h * 0.05f, w * 0.2f, h * 0.05f), "banner\n" + bannerIsOn, guiStyle))
        {
            // The flag is flipped first and the new value is sent to showAdmobBanner; the label
            // reads bannerIsOn, so it shows the state after the last press.
            bannerIsOn = !bannerIsOn;
            AdMgr.Instance.showAdmobBanner(bannerIsOn);
        }
        if (GUI.Button(new Rect(w * 0.4f, h * 0.05f, w * 0.2f, h * 0.05f), "", guiStyle))
        {
        }
        if (GUI.Button(new Rect(w * 0.6f, h * 0.05f, w * 0.2f, h * 0.05f), "", guiStyle))
        {
        }
        if (GUI.Button(new Rect(w * 0.8f, h * 0.05f, w * 0.2f, h * 0.05f), "", guiStyle))
        {

        }
        if (GUI.Button(new Rect(w * 0f, h * 0.1f, w * 0.2f, h * 0.05f), "allItemFlag", guiStyle))//全アイテム発見テスト
        {
            // Unlike the test-row itemFlag button, this walks every town in townList and every
            // slot of each itemFlagList, regardless of what is unlocked.
            for (int i = 0; i < TownMgr.Instance.townList.Count; i++)
            {
                for (int j = 0; j < TownMgr.Instance.townList[i].itemFlagList.Length; j++)
                {
                    TownMgr.Instance.townList[i].itemFlagList[j] = true;
                }
            }

        }
        if (GUI.Button(new Rect(w * 0.2f, h * 0.1f, w * 0.2f, h * 0.05f), "GoldBox", guiStyle))
        {
            EntityMgr.Instance.createGoldBox( 999, Vector2.zero);
        }
        if (GUI.Button(new Rect(w * 0.4f, h * 0.1f, w * 0.2f, h * 0.05f), "", guiStyle))
        {

        }
        if (GUI.Button(new Rect(w * 0.6f, h * 0.1f, w * 0.2f, h * 0.05f), "", guiStyle))
        {

        }
        if (GUI.Button(new Rect(w * 0.8f, h * 0.1f, w * 0.2f, h * 0.05f), "stoneData", guiStyle))
        {
            SaveMgr.Instance.referRxSaveData<int>("stoneNum");
        }
    }

    public void debugShowTestBtn()
    {
        if (GUI.Button(new Rect(w * 0f, h * 0f, w * 0.2f, h * 0.05f), "test\n" + testIsActive, guiStyle))
        {
            testIsActive = !testIsActive;
        }
    }

    public void debugShowDebugBtn()
    {
        if (GUI.Button(new Rect(w * 0.8f, h * 0f, w * 0.2f, h * 0.05f), "debug\n" + debugIsActive, guiStyle))
        {
            debugIsActive = !debugIsActive;
        }
    }

    public void debugShowFrameRate()
    {
        float elementH = 0.05f;
        if (stepTimer >= 1.0f)
        {
            stepTimer = 0.0f;
            // The reading is a single-frame sample, not an average: a deltaTime of 0.0417 gives
            // about 23.98, which "N0" shows as 24FPS, and the value is held until stepTimer
            // reaches 1 again.
            fps = 1 / Time.deltaTime;
        }
        GUI.Label(new Rect(w * 0, h * elementH, w * 0.2f, h * 0.02f), fps.ToString("N0") + "FPS");
    }



}

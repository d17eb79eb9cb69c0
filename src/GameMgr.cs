/*
 * Boots the game and holds shared limits and helpers. Start first subscribes to the first true
 * value of isLoaded, then initGame configures the frame rate, sleep mode and DOTween, loads
 * settings, language, towns, wagons and the latest save, and shows the loading panel. When
 * isLoaded turns true, startGame reloads the manager state, starts autosave, hides the panel and
 * fires OnGameStarted. The static helpers provide saturating sums, random and level-scaled stats,
 * IDs and time strings.
 */
using UnityEngine;
using UniRx;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class GameMgr : SingletonMonoBehaviour<GameMgr>
{
    public static int langNum = 2;

    public static long maxMoneyNum = 9999999999999L;
    public static int maxCrewNum = 5;//6人
    public static int maxStickNum = 3;//4つ
    public static int maxItemTypeNum = 24;//24種 一際あり
    public static int maxItemQty = 99999;
    public static int maxUgType = 3;//1~3種
    public static int maxWagonNum = 16;
    public static int maxCrewJobNum = 16;
    /// <summary>
    /// Counts the StatsType names, so it is currently 5 and grows if values are added.
    /// </summary>
    public static int maxStatsTypeNum = Enum.GetNames(typeof(StatsType)).Length;

    /// <summary>
    /// Both arrays hold five entries and are read in parallel by rarity index 0 to 4.
    /// </summary>
    public static readonly string[] rarityColStr = { "<#F0F0F0>", "<#8DEE6E>", "<#54C7FF>", "<#D398FF>", "<#FF5858>" };
    public static readonly string[] rarityMark = { "", "+", "++", "+++", "++++" };

    public enum WagonActionType { stockUp, defUp, rprUp }

    public LangType crntLang;

    public CanvasGroup loadingPnl;

    public BoolReactiveProperty isLoaded = new BoolReactiveProperty(false);
    Subject<Unit> gameStartSbj = new Subject<Unit>();
    public UniRx.IObservable<Unit> OnGameStarted
    {
        get { return gameStartSbj; }
    }

    private void Start()
    {
        // Subscribing before initGame means a true value set during loading is still caught; a
        // BoolReactiveProperty also pushes its current value on subscribe, and First makes
        // startGame run at most once.
        isLoaded.Where(x => x).First().Subscribe(x => startGame());
        initGame();
    }

    void initGame()
    {
        Application.targetFrameRate = 24;//ビルド用24
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DOTween.Init();

        errorCheck();

        initGameData();

        loadingPnl.alpha = 1.0f;
        loadingPnl.blocksRaycasts = true;
    }

    void errorCheck()
    {
    }

    void initGameData()
    {
        SaveMgr.Instance.loadSettingData();
        SaveMgr.Instance.loadLangSetting();

        TownMgr.Instance.initTowns();
        WagonMgr.Instance.initWagonList();

        loadGameData();
    }


    void loadGameData()
    {
        SaveMgr.Instance.loadLatest();
    }

    void startGame()
    {
        TownMgr.Instance.reloadTownAndFilter();
        WagonMgr.Instance.reloadNewCrewAndStickList();
        WagonMgr.Instance.reloadWagonList();
        WagonMgr.Instance.reloadTraderLv();
        WagonMgr.Instance.reloadUpgrade();

        SaveMgr.Instance.startAutoSave();

        loadingPnl.gameObject.SetActive(false);

        gameStartSbj.OnNext(Unit.Default);
    }

    //------------------------


    public int getLangIndex()
    {
        return (int)crntLang;
    }

    public void quitApp()
    {
        Application.Quit();
    }

    public static int calcRandomParam(int param, int range = 10)
    {
        int min = param - range;
        if (min < 1) min = 1;
        // The int overload of Random.Range excludes its upper bound, so the result lies between
        // max(param - range, 1) and param inclusive: param 30 gives 20 to 30, and param 5 gives 1
        // to 5.
        int res = UnityEngine.Random.Range(min, param + 1);
        return res;
    }


    public static int calcStat(int bs, int dl, int lv)//local変数大文字NG
    {
        // With bs 10, dl 2 and lv 3, this gives 10 + 2 × 2 × 1.28 = 15.12, which rounds to 15; lv
        // 1 returns bs unchanged.
        return Mathf.RoundToInt(bs + dl * (lv - 1f) * (1 + (lv - 1f) * 0.14f));
    }

    public static int tSumInt(int val1, int val2)
    {
        // Any overflow throws inside checked and is caught, which returns int.MaxValue.
        checked
        {
            try
            {
                return val1 + val2;
            }
            catch
            {
                return int.MaxValue;
            }
        }
    }

    public int tWeightedIndex(float[] probs)
    {
        float total = 0;
        foreach (float elem in probs)
        {
            total += elem;
        }
        // For weights {1, 3}: the total is 4, and a Random.value of 0.5 gives 2, which passes
        // index 0 with 1 left and then picks index 1; the final return covers a point equal to the
        // total.
        float randomPoint = UnityEngine.Random.value * total;
        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        return probs.Length - 1;
    }

    public static long tSumLong(long val1, long val2)
    {
        checked
        {
            try
            {
                return val1 + val2;
            }
            catch
            {
                return long.MaxValue;
            }
        }
    }

    public static string tCreateUID(string prefix)
    {
        // The "N" format gives 32 hex digits with no hyphens, and the first 12 are appended to
        // prefix.
        string UID = prefix + System.Guid.NewGuid().ToString("N").Substring(0, 12);
        return UID;
    }

    public string tSecToStr(int sec)
    {
        // 125 gives "02:05"; minutes do not roll over into hours, so 3600 gives "60:00".
        int min = sec / 60;
        int sec2 = sec % 60;
        string str = min.ToString("D2") + ":" + sec2.ToString("D2");

        return str;
    }

    public static void tSetAllChildToList<T>(Transform parent, List<T> list)
    {
        list.Clear();
        foreach (Transform child in parent) list.Add(child.GetComponent<T>());
        Debug.Log(parent.name + ":" + list.Count);
    }

    public static void tAddAllChildToList<T>(Transform parent, List<T> list)
    {
        foreach (Transform child in parent) list.Add(child.GetComponent<T>());
        Debug.Log(parent.name + ":" + list.Count);
    }
}

public enum LangType { ja, en }

public enum StatsType { Stk, Spd, Def, Rpr, Atw }

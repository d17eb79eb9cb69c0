/*
 * Runs the town map UI: it builds one TownAttr per TownData row, tracks the current town and the
 * highest unlocked town index, and opens the travel, town info, trade and filter panels. Button
 * index i, townList index i and TownData row i all stand for the same town, so the lists must line
 * up. initTowns has to run before the button, price and current-town methods, because they index
 * townList by position. Map zoom works either in steps through mapSize or continuously through
 * crntScale.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class TownMgr : SingletonMonoBehaviour<TownMgr>
{
    [HideInInspector] public List<TownAttr> townList = new List<TownAttr>();
    /// <summary>
    /// Highest unlocked index. Towns at or below it count as unlocked, so the default 3 unlocks
    /// towns 0 through 3.
    /// </summary>
    public int unlockedTownID = 3;
    public int crntTownID = 0;

    [HideInInspector] public Transform townBtnParents;
    [HideInInspector] public List<TownBtnCtrl> townBtnList;
    [HideInInspector] public TownInfoPnlCtrl townInfoPnl;
    [HideInInspector] public TravelInfoPnlCtrl travelInfoPnl;
    [HideInInspector] public TradePnlCtrl tradePnl;
    [HideInInspector] public FilterPnlCtrl filterPnl;
    /// <summary>
    /// Item IDs passed to each button's updateInfo. setFilterTgls also uses them as indexes into
    /// filterPnl.tglList.
    /// </summary>
    [HideInInspector] public List<int> filterIDs = new List<int>();
    [HideInInspector] public Button filterBtn;

    [HideInInspector] public Transform markerObj;
    [HideInInspector] public Transform map;
    /// <summary>
    /// Index into mapSize. The default 5 picks the last entry, scale 1.
    /// </summary>
    public int mapSizeIndex = 5;
    public float[] mapSize = { 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f };
    [HideInInspector] public Button scaleUpBtn;
    [HideInInspector] public Button scaleDownBtn;
    public Canvas mainCanvas;
    public CanvasGroup mapCG;

    /// <summary>
    /// Kept apart from mapSizeIndex, so the stepped and continuous zoom methods never see each
    /// other's value.
    /// </summary>
    private float crntScale = 1f;
    public float zoomSpd = 0.25f;

    // test
    public int test = 0;

    private void Start()
    {
        // btn event
        for (int i = 0; i < townBtnList.Count; i++)
        {
            // Copies the loop variable so each handler captures its own town index rather than the
            // shared counter.
            int index = i;
            townBtnList[index].GetComponent<Button>().OnClickAsObservable().Subscribe(x =>
            {
                AudioMgr.Instance.requestSfx(SfxType.Ui, true);
                showTravelInfoPnl(index);
            });
        }

        filterBtn.OnClickAsObservable().Subscribe(x =>
        {
            AudioMgr.Instance.requestSfx(SfxType.Ui, true);
            showFilterPnl();
        });

        // An int argument selects the stepped overload, not the float one.
        scaleUpBtn.OnClickAsObservable().Subscribe(x =>
        {
            changeMapScale(1);
        });

        scaleDownBtn.OnClickAsObservable().Subscribe(x =>
        {
            changeMapScale(-1);
        });
    }

    public void initTowns()
    {
        townList.Clear();

        // townID is the row position. The unlock flags set below use the town index as an item
        // index, so itemFlagList needs an entry for each town index.
        for (int i = 0; i < Google2u.TownData.Instance.Rows.Count; i++)
        {
            Google2u.TownDataRow row = Google2u.TownData.Instance.Rows[i];

            TownAttr town = new TownAttr();
            town.townID = i;
            town.townName = row._name[GameMgr.Instance.getLangIndex()];
            town.spriteID = row._spriteID;
            town.setItemPrice(row._priceList.ToArray());

            // start town all item true
            town.itemFlagList[i] = true;

            // first 4 town commodity true
            if (i < 4)
                town.itemFlagList[0] = true;

            townList.Add(town);
        }

        // Redraws the buttons from the freshly built records.
        updateTownBtns();
    }

    public void updateTownBtns()
    {
        // With unlockedTownID 3, buttons 0 to 3 draw unlocked and 4 onward locked. townList[i] is
        // read for every button, so townList must be at least as long as townBtnList.
        for (int i = 0; i < townBtnList.Count; i++)
        {
            // unlocked town
            if (i <= unlockedTownID)
            {
                townBtnList[i].setBtn(townList[i], true);
            }
            // locked town
            else
            {
                townBtnList[i].setBtn(townList[i], false);
            }
        }

        updateTownPriceInfo();
    }

    public void updateTownPriceInfo()
    {
        for (int i = 0; i < townBtnList.Count; i++)
        {
            // Skips buttons that have no town record.
            if (i < townList.Count)
            {
                townBtnList[i].updateInfo(filterIDs);
            }
        }
    }

    public void setFilterTgls()
    {
        for (int i = 0; i < filterIDs.Count; i++)
        {
            // Only switches toggles on. Toggles for IDs not in the list keep their state.
            filterPnl.tglList[filterIDs[i]].isOn = true;
        }
    }

    public void setCrntTown(int townID)
    {
        if (townID < 0 || townList.Count <= townID)
        {
            Debug.Log("wrong index:" + townID);
            return;
        }

        crntTownID = townID;
        // The marker takes the button's local position, through getTownWorldPos.
        markerObj.localPosition = getTownWorldPos(crntTownID);

        updateTownPriceInfo();
    }

    public TownAttr unlockTown(int townID)
    {
        if (townID < 0 || townList.Count <= townID)
        {
            Debug.Log("wrong index:" + townID);
            return null;
        }

        // old town
        if (townID <= unlockedTownID)
        {
        }
        // new town
        else
        {
            // unlockedTownID only grows. Unlocking town 2 while it is 5 leaves it at 5, but the
            // buttons are still refreshed and the record returned.
            unlockedTownID = townID;
        }

        updateTownBtns();
        return townList[townID];
    }

    public void showTravelInfoPnl(int townID)
    {
        if (townID < 0 || townList.Count <= townID)
        {
            // This only logs. The panel call below runs either way.
            Debug.Log("wrong index:" + townID);
        }

        travelInfoPnl.setPnl(townID);
    }

    public void showTownInfoPnl(int townID)
    {
        if (townID < 0 || townList.Count <= townID)
        {
            Debug.Log("wrong index:" + townID);
        }

        townInfoPnl.setPnl(townList[townID]);
        // Resets the travel panel once the town info is shown.
        travelInfoPnl.initPnl();
    }

    public void showCrntTownInfoPnl()
    {
        showTownInfoPnl(crntTownID);
    }

    public void showTradePnl()
    {
        if (WagonMgr.Instance.mainWagon == null)
            return;

        // While the wagon moves, a tap sound and a message play instead of the trade panel.
        if (WagonMgr.Instance.mainWagon.isMoving.Value)
        {
            AudioMgr.Instance.requestSfx(SfxType.tap, true);
            WagonMgr.Instance.showMsgPnl("Now traveling...");
            return;
        }

        AudioMgr.Instance.requestSfx(SfxType.Ui, true);
        tradePnl.setPnl(townList[crntTownID]);
    }

    public void showFilterPnl()
    {
        if (filterPnl.gameObject.activeSelf)
            filterPnl.closePnl();
        else
            filterPnl.setPnl();
    }

    public int getCrntTownItemPrice(int itemID)
    {
        return townList[crntTownID].PriceList[itemID];
    }

    public string getCrntTownName()
    {
        return townList[crntTownID].townName;
    }

    public void unlockCrntTownItem(int itemID)
    {
        if (!townList[crntTownID].itemFlagList[itemID])
        {
            townList[crntTownID].itemFlagList[itemID] = true;
            // Reopens the trade panel so the newly unlocked item shows, subject to showTradePnl's
            // wagon checks. Then it refreshes the price info on the buttons.
            showTradePnl();
            updateTownPriceInfo();
        }
    }

    public bool checkCrntTownItemFlag(int itemID)
    {
        return townList[crntTownID].itemFlagList[itemID];
    }

    public string getTravelInfo(int townID)
    {
        string result = DBMgr.Instance.getTownDes(townID);

        return result;
    }

    public Vector2 getTownWorldPos(int townID)
    {
        if (townID < 0 || townBtnList.Count <= townID)
        {
            Debug.Log("wrong index:" + townID);
            return Vector2.zero;
        }

        return townBtnList[townID].transform.localPosition;
    }

    public void changeMapScale(int index)
    {
        mapSizeIndex += index;
        // The index is stepped, then clamped. For example, 5 + 1 = 6 becomes 5, and 0 - 1 becomes
        // 0. The scale then tweens over 0.4 seconds.
        mapSizeIndex = Mathf.Clamp(mapSizeIndex, 0, mapSize.Length - 1);

        map.transform.DOScale(mapSize[mapSizeIndex], 0.4f);
    }

    public void changeMapScale(float scaleDiff)
    {
        // Clamped to 0.5–1 and applied at once with no tween. For example, 0.9 + 0.25 = 1.15
        // becomes 1.
        crntScale = Mathf.Clamp(crntScale + scaleDiff, 0.5f, 1f);
        map.transform.localScale = Vector2.one * crntScale;
    }

    public void reloadTownAndFilter()
    {
        setFilterTgls();
        updateTownBtns();
        // Reapplying the current town moves the marker and refreshes the price info.
        setCrntTown(crntTownID);
    }

    [ContextMenu("reset inspector")]
    public void resetInspector()
    {
        // An editor menu action rebuilds the button list from the children of townBtnParents. It
        // sets each button's ID, sprite and name from row i, so there must be a TownData row for
        // every child.
        townBtnList.Clear();

        GameMgr.tSetAllChildToList(townBtnParents, townBtnList);

        // set town index & sprite
        for (int i = 0; i < townBtnList.Count; i++)
        {
            townBtnList[i].townID = i;
            townBtnList[i].townIcon.sprite = DBMgr.Instance.getTownSpr(i);

            var row = Google2u.TownData.Instance.Rows[i];
            townBtnList[i].nameTMP.SetText(row._name[GameMgr.Instance.getLangIndex()]);
        }
    }

    [ContextMenu("calcAllTownDistanse")]
    public void calcAllTownDistanse()
    {
        string result = string.Empty;

        float dis = 0;
        // Logs an N×N matrix of local-position distances between buttons, one line per x, with
        // two-decimal values. The diagonal is 0.
        for (int x = 0; x < townBtnList.Count; x++)
        {
            for (int y = 0; y < townBtnList.Count; y++)
            {
                dis = Vector2.Distance(townBtnList[y].transform.localPosition, townBtnList[x].transform.localPosition);
                Debug.Log("dis:"+dis);
                result += dis.ToString("N2") + " ";
            }
            result += "\n";
        }

        Debug.Log(result);
    }
}

/*
 * Runs the trading screen: the town's buyable items in sellBtns, the wagon's carried stock in
 * stockBtns, and toggles that set how many units each trade moves. Start wires the buttons once.
 * Clicking a sell button buys that item through WagonMgr, and clicking a stock button sells the
 * item it currently shows. Both paths then redraw the stock list and the stock-versus-capacity
 * text. The chosen quantity lives in crntQtyUnit and is shared by every buy and sell.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Collections.Generic;

using UniRx;

using UnityEngine.EventSystems;
using UniRx.Triggers;

using DG.Tweening;

using System.Numerics;

using UnityEngine.SceneManagement;



public class TradePnlCtrl : MonoBehaviour
{
	public TextMeshProUGUI infoTMP;
	public TextMeshProUGUI stockTMP;
	public Transform sellBtnParent;
	public Transform stockBtnParent;
	public Transform unitTglParent;

	public List<SellBtnCtrl> sellBtns;
    public List<StockBtnCtrl> stockBtns;
    public List<Toggle> unitTgls;
    public int crntQtyUnit = 1;

    void Start()
    {
        // index copies i so each lambda keeps its own value. A sell button's index is passed on as
        // the item ID.
        for(int i=0; i<sellBtns.Count; i++){
            int index = i;
            this.sellBtns[index].GetComponent<Button>().OnClickAsObservable().Subscribe(x =>{
                int price = this.buyItem(index);
                // A positive price returned from the buy plays the buy sound; zero or less plays
                // the coin sound.
                if(price > 0){
                    AudioMgr.Instance.requestSfx(SfxType.buy);
                }else{
                    AudioMgr.Instance.requestSfx(SfxType.coin);
                }
            });
        }

        for(int i=0; i<stockBtns.Count; i++){
            int index = i;
            this.stockBtns[index].GetComponent<Button>().OnClickAsObservable().Subscribe(x =>{
                AudioMgr.Instance.requestSfx(SfxType.sell);
                // The item ID is read from the stock button's current item at click time, so it
                // follows later updateStockItems calls.
                this.sellItem(this.stockBtns[index].crntIA.itemID);
            });
        }

        for(int i=0; i<unitTgls.Count; i++){
            int index = i;
            // Only a toggle turning on changes the unit. Toggle k gives 10^k (the third toggle
            // gives 100), except the last toggle, which gives GameMgr.maxItemQty.
            this.unitTgls[index].OnValueChangedAsObservable().Where(x=>x).Subscribe(x =>{
                if(index == this.unitTgls.Count-1){
                    crntQtyUnit = GameMgr.maxItemQty;
                }else{
                    crntQtyUnit = (int)Mathf.Pow(10, index);
                }
            });
        }
    }

    public void setPnl(TownAttr ta)
    {

        setSellItems(ta);
        updateStockItems();

        string infostr = ta.townName + "\n";

        this.gameObject.SetActive(true);
        infoTMP.SetText(infostr);
        // Shows the stock count with thousands separators, followed by the maximum in smaller
        // type.
        stockTMP.SetText(WagonMgr.Instance.stockNum.Value.ToString("N0") + "<size=80%> / " + WagonMgr.Instance.MaxStock);
    }
    public void setSellItems(TownAttr ta)
    {
        for (int i = 0; i < GameMgr.maxItemTypeNum; i++)
        {
            if (ta.itemFlagList[i])
            {

                sellBtns[i].setBtn(
                    DBMgr.Instance.getItemSpr(i),
                    DBMgr.Instance.getItemName(i),
                    ta.PriceList[i].ToString()
                    );
            }else{
                sellBtns[i].initBtn();
            }
        }
    }
    public void updateStockItems()
    {
        // Stock buttons follow the wagon's item list order, and buttons past the end of the list
        // are cleared.
        for (int i = 0; i < stockBtns.Count; i++)
        {
            if (i < WagonMgr.Instance.itemList.Count)
            {
                stockBtns[i].setBtn(WagonMgr.Instance.itemList[i]);
            }
            else
            {
                stockBtns[i].initBtn();
            }
        }
        stockTMP.SetText(WagonMgr.Instance.stockNum.Value.ToString("N0") + "<size=80%> / " + WagonMgr.Instance.MaxStock);
    }

    /// <summary>
    /// Passes WagonMgr's return value back so the click handler can choose the sound.
    /// </summary>
    public int buyItem(int itemID)
    {
        int price = WagonMgr.Instance.buyItem(itemID, crntQtyUnit);
        this.updateStockItems();
        return price;
    }
    public void sellItem(int itemID)
    {
        WagonMgr.Instance.sellItem(itemID, crntQtyUnit);
        this.updateStockItems();
    }

    public void closePnl()
    {
        AudioMgr.Instance.requestSfx(SfxType.tap);
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// Run from the Inspector context menu. It refills the sell, stock and toggle lists from their
    /// parent transforms through GameMgr.tSetAllChildToList.
    /// </summary>
    [ContextMenu("ResetInspector")]
    public void resetInspector()
    {
        GameMgr.tSetAllChildToList(sellBtnParent, sellBtns);
        GameMgr.tSetAllChildToList(stockBtnParent, stockBtns);
        GameMgr.tSetAllChildToList(unitTglParent, unitTgls);
    }

    
}

/*
 * Fills a town's detail panel. The town name goes into the info text, and one sell button per item
 * type is filled or cleared depending on whether the town trades that item. Each listed price is
 * followed by its difference from the current town's price: green when higher, red when lower.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

using UniRx;
using UniRx.Triggers;

using DG.Tweening;

using UnityEngine.Advertisements;

using UnityEngine.SceneManagement;

using UnityEngine.Events;
using UnityEngine.EventSystems;

using System.Numerics;



public class TownInfoPnlCtrl : MonoBehaviour
{
	public TextMeshProUGUI infoTMP;

	public List<SellBtnCtrl> sellBtns;

    /// <summary>
    /// The sell buttons are filled before the panel is activated.
    /// </summary>
    public void setPnl(TownAttr ta)
    {
        setSellItems(ta);

        this.gameObject.SetActive(true);

        string infostr = ta.townName + "\n";

        infoTMP.SetText(infostr);
    }
    public void setSellItems(TownAttr ta)
    {
        // sellBtns is indexed by item ID, so it needs at least GameMgr.maxItemTypeNum entries.
        for (int i = 0; i < GameMgr.maxItemTypeNum; i++)
        {
            if (ta.itemFlagList[i])
            {

                // The current town's item flag is not checked here. For example, 150 here against
                // 130 at the current town gives "150 (20)" in green.
                int priceGap = ta.PriceList[i] - TownMgr.Instance.getCrntTownItemPrice(i);


                string priceStr = ta.PriceList[i].ToString();
                if (priceGap > 0)
                {
                    priceStr += " <#00aa00>(" + priceGap + ")</color>";
                }
                else if (priceGap < 0)
                {
                    priceStr += " <#ff3300>(" + -priceGap + ")</color>";
                }

                sellBtns[i].setBtn(
                    DBMgr.Instance.getItemSpr(i),
                    DBMgr.Instance.getItemName(i),
                    priceStr
                    );
            }else{
                sellBtns[i].initBtn();
            }
        }
    }

    public void closePnl()
    {
        this.gameObject.SetActive(false);
    }

}

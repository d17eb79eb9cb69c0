/*
 * Drives one town button on the map: it shows the town's name and icon, hides itself when cleared
 * or when the town is locked, and builds a multi-line price readout for a given set of item IDs.
 * Each price line can be followed by the difference from the current town's price for the same
 * item.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class TownBtnCtrl : MonoBehaviour
{
    public int townID;
    public TownAttr thisTA;
    public Image townIcon;
    public TextMeshProUGUI infoTMP;
    public TextMeshProUGUI nameTMP;

    /// <summary>
    /// Resets the button to an empty state. townID -1 marks no town, and thisTA is null, so
    /// updateInfo must not run until setBtn has been called again.
    /// </summary>
    public void initBtn()
    {
        thisTA = null;
        townID = -1;
        nameTMP.SetText(string.Empty);
        this.gameObject.SetActive(false);
    }
    public void setBtn(TownAttr ta, bool isUnlocked = false)
    {
        thisTA = ta;
        townID = ta.townID;
        townIcon.sprite = DBMgr.Instance.getIconSpr(ta.spriteID);
        // A locked town keeps its data on the button, but the button is only shown when isUnlocked
        // is true.
        this.gameObject.SetActive(isUnlocked);
        nameTMP.SetText(ta.townName);
    }
    public void initInfo()
    {
        infoTMP.SetText(string.Empty);
    }
    /// <summary>
    /// Items this town does not trade show "???" in place of a price. For example, if this town
    /// prices item 3 at 120 and the current town at 100, the line gets a green (20); at 80 against
    /// 100 it gets a red (20); an equal price adds nothing.
    /// </summary>
    public void updateInfo(List<int> itemIDs)
    {
        string infostr = string.Empty;
        for (int i = 0; i < itemIDs.Count; i++)
        {
            if (i != 0) infostr += "\n";
            if (thisTA.itemFlagList[itemIDs[i]])
            {

                int crntTownPrice = TownMgr.Instance.getCrntTownItemPrice(itemIDs[i]);

                infostr +=
                DBMgr.Instance.getItemStr(itemIDs[i])
                + thisTA.PriceList[itemIDs[i]].ToString()
                ;

                int priceGap = thisTA.PriceList[itemIDs[i]] - crntTownPrice;

                // The gap is added only when the current town also trades the item.
                if (TownMgr.Instance.checkCrntTownItemFlag(itemIDs[i]))
                {
                    if (priceGap > 0)
                    {
                        infostr += " <#00dd00>(" + priceGap + ")</color>";
                    }
                    else if (priceGap < 0)
                    {
                        infostr += " <#ff3300>(" + -priceGap + ")</color>";
                    }
                }

            }
            else
            {

                infostr +=
                DBMgr.Instance.getItemStr(itemIDs[i])
                + "???"
                ;
            }
        }
        infoTMP.SetText(infostr);
    }

}

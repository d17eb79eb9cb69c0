/*
 * Lets the player choose up to four unlocked items as town price filters. Each toggle change
 * recounts the selections and undoes the change when there are more than four. It then rewrites
 * TownMgr.filterIDs from the toggles in order and refreshes the town prices.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using TMPro;
using UniRx;

public class FilterPnlCtrl : MonoBehaviour
{
  public TextMeshProUGUI filterTMP;

  public Transform FilterTgls;

  [HideInInspector]
  public List<FilterTglCtrl> tglList = new List<FilterTglCtrl>();

  void Start()
  {
    for (int i = 0; i < tglList.Count; i++)
    {
      int index = i;
      tglList[index].GetComponent<Toggle>().OnValueChangedAsObservable().Subscribe(x => 
      {
        // Switching the toggle off fires its change event again, which recounts and refilters once
        // the count is back within the limit.
        if (countFilterNum() > 4)
        {
          tglList[index].isOn = false;
        }

        changeFilter();
      });
    }
  }

  public void initPnl()
  {
    gameObject.SetActive(false);
  }

  public void setPnl()
  {
    updatePnl();

    gameObject.SetActive(true);
  }

  public void updatePnl()
  {
    for (int i = 0; i < tglList.Count; i++)
    {
      // Toggles with an index up to unlockedItemID can be used; the rest are locked and switched
      // off.
      if (i <= WagonMgr.Instance.unlockedItemID)
      {
        tglList[i].setTgl(i);
      }
      else
      {
        tglList[i].lockTgl();
      }
    }
  }

  public void closePnl()
  {
    AudioMgr.Instance.requestSfx(SfxType.tap, true);
    initPnl();
  }

  int countFilterNum()
  {
    int count = 0;
    for (int i=0; i < tglList.Count; i++)
    {
      if (tglList[i].isOn == true)
      {
        count++;
      }
    }

    // Counting also updates the label, for example "3 / 4".
    filterTMP.SetText(DBMgr.Instance.getStr("selectedItem") + " " + count + "<size=80%> / 4");

    return count;
  }

  public void changeFilter()
  {
    TownMgr.Instance.filterIDs.Clear();

    for (int i = 0; i < tglList.Count; i++)
    {
      if (tglList[i].isOn == true)
      {
        TownMgr.Instance.filterIDs.Add(i);
      }

      // Stopping at four IDs is a second guard on the limit.
      if (TownMgr.Instance.filterIDs.Count >= 4)
      {
        break;
      }
    }

    TownMgr.Instance.updateTownPriceInfo();
  }

  [ContextMenu("ResetInspector")]
  public void resetInspector()
  {
    // An editor context menu rebuilds tglList from the FilterTgls children and gives each icon the
    // item sprite with the same index.
    GameMgr.tSetAllChildToList<FilterTglCtrl>(FilterTgls, tglList);

    for (int i = 0; i < tglList.Count; i++)
    {
      tglList[i].transform.Find("icon").GetComponent<Image>().sprite = DBMgr.Instance.getItemSpr(i);
    }
  }
}

/*
 * Runs the crew selection panel for one wagon. The wagon's current crew sits on one button, and
 * candidates from WagonMgr fill the list buttons. Clicking a candidate stores its index and opens
 * the hire dialog; clicking the current crew opens the remove dialog. Hire, remove and delete each
 * go through WagonMgr, then refresh the list and the upgrade panel and hide the dialogs. A long
 * press on reload spends one crystal to refresh the candidates.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UniRx;

public class CrewSelPnlCtrl : MonoBehaviour
{
  public CrewStatsBtnCtrl crntCrewBtn;

  public Button removeBtn;
  public Button reloadBtn;
  public Button delBtn;
  public Button hireBtn;

  public GameObject removeDialog;
  public GameObject hireDialog;
  public Transform hireBubble;

  public TextMeshProUGUI listLabelTMP;

  public TextMeshProUGUI reloadBtnTMP;
  public TextMeshProUGUI removeTMP;
  public TextMeshProUGUI delTMP;
  public TextMeshProUGUI setTMP;

  public int crntWagonID;
  public int crntCrewIndex;

  public List<CrewStatsBtnCtrl> newCrewBtns = new List<CrewStatsBtnCtrl>();

  void Start()
  {
    crntCrewBtn.GetComponent<Button>().OnClickAsObservable().Subscribe(x =>
    {
      showCrewRemoveDialog();  
    });

    for (int i=0; i < newCrewBtns.Count; i++)
    {
      // Copying the loop index gives each closure its own value.
      int index = i;
      newCrewBtns[index].GetComponent<Button>().OnClickAsObservable().Subscribe(x =>
      {
        showCrewHireDialog(index);
        // hireCrew and removeCrewFromList read this index later.
        crntCrewIndex = index;
      });
    }

    removeBtn.OnClickAsObservable().Subscribe(x => 
    {
      // Removal is refused when the candidate list already has as many entries as there are
      // buttons.
      if (WagonMgr.Instance.newCrewList.Count >= newCrewBtns.Count)
      {
        WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("crewFull"));
        hideDialog();
      }
      else
      {
        removeCrewFromWagon();
      }
    });

    delBtn.OnClickAsObservable().Subscribe(x => 
    {
      removeCrewFromList();
    });

    hireBtn.OnClickAsObservable().Subscribe(x => 
    {
      hireCrew();
    });

    // A long-press trigger is added at runtime, so a plain tap does not spend a crystal.
    ObservableLongPointerDownTrigger olpdt = reloadBtn.gameObject.AddComponent<ObservableLongPointerDownTrigger>();
    olpdt.OnLongPointerDownAsObservable().Subscribe(x =>
    {
      if (WagonMgr.Instance.checkStone(1) == true)
      {
        WagonMgr.Instance.consumeStone(1);
        WagonMgr.Instance.reloadCrewList(4);
        updateNewCrewList();
        WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("listReloaded"));
      }
      else
      {
        WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("noCrystal"));
      }
    });

    listLabelTMP.SetText(DBMgr.Instance.getStr("crewList"));

    reloadBtnTMP.SetText(DBMgr.Instance.getStr("reload"));
    removeTMP.SetText(DBMgr.Instance.getStr("remove"));
    delTMP.SetText(DBMgr.Instance.getStr("removeFromList"));
    setTMP.SetText(DBMgr.Instance.getStr("hire"));
  }

  public void initPnl()
  {
    crntWagonID = -1;

    gameObject.SetActive(false);
  }

  public void setPnl(int wagonID, CrewAttr ca = null)
  {
    crntWagonID = wagonID;

    // With no crew given, the current crew button is cleared and hidden.
    if (ca == null)
    {
      crntCrewBtn.initBtn();
    }
    else
    {
      crntCrewBtn.setBtn(ca);
    }

    updateNewCrewList();

    gameObject.SetActive(true);
  }

  public void updateNewCrewList()
  {
    List<CrewAttr> caList = WagonMgr.Instance.referCrewList();
    for (int i = 0; i < newCrewBtns.Count; i++)
    {
      // Buttons past the end of the list are cleared and hidden; list entries past the button
      // count are not shown.
      if (i < caList.Count)
      {
        newCrewBtns[i].setBtn(caList[i]);
      }
      else
      {
        newCrewBtns[i].initBtn();
      }
    }
  }

  public void showCrewRemoveDialog()
  {
    removeDialog.SetActive(true);
  }

  public void showCrewHireDialog(int index)
  {
    // Places the hire bubble 24 units below the chosen candidate button.
    hireBubble.localPosition = newCrewBtns[index].transform.localPosition + Vector3.up*-24f;
    hireDialog.SetActive(true);
  }

  public void removeCrewFromWagon()
  {
    WagonMgr.Instance.removeCrewFromWagon(crntWagonID, crntCrewBtn.crntCA);
    updateNewCrewList();
    WagonMgr.Instance.updateUgPnl();
    hideDialog();
  }

  public void hireCrew()
  {
    // The cost comes from the candidate at crntCrewIndex, so that button must still hold a crew
    // member.
    if (WagonMgr.Instance.checkMoney(newCrewBtns[crntCrewIndex].crntCA.getHireCost()) == true)
    {
      WagonMgr.Instance.consumeMoney(newCrewBtns[crntCrewIndex].crntCA.getHireCost());
      // The current crew member is removed before the candidate is set, so hiring replaces rather
      // than adds. This call also hides the dialogs, and hideDialog runs again at the end.
      removeCrewFromWagon();
      WagonMgr.Instance.setCrewToWagon(crntWagonID, crntCrewIndex);
      updateNewCrewList();
      WagonMgr.Instance.updateUgPnl();
    }
    else
    {
      WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("noMoney"));
    }
    hideDialog();
  }

  public void removeCrewFromList()
  {
    // Deletes the candidate without charging money or changing the wagon.
    WagonMgr.Instance.removeCrewFromList(crntCrewIndex);
    updateNewCrewList();
    WagonMgr.Instance.updateUgPnl();
    hideDialog();
  }

  public void hideDialog()
  {
    removeDialog.SetActive(false);
    hireDialog.SetActive(false);
  }

  public void closePnl()
  {
    initPnl();
  }
}

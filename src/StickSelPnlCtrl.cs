/*
 * Manages the stick panel for one wagon. The current-stick button opens a remove dialog, and each
 * list button opens a hire dialog beneath itself and records its index. Removing, hiring, deleting
 * from the list and a crystal-paid long-press reload all go through WagonMgr, then refresh the
 * list buttons and the upgrade panel and close the dialogs. crntWagonID and crntStickIndex carry
 * the selection between the button handlers.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StickSelPnlCtrl : MonoBehaviour {
	public StickStatsBtnCtrl crntStickBtn;
	public Button removeBtn;
	public Button reloadBtn;
	public Button delBtn;
	public Button stickBtn;
	public GameObject removeDialog;
	public GameObject hireDialog;
	public Transform hireBubble;
	public List<StickStatsBtnCtrl> newStickBtns = new List<StickStatsBtnCtrl>();
	public int crntWagonID;
	public int crntStickIndex;
	public TextMeshProUGUI listLabelTMP;
	public TextMeshProUGUI reloadBtnTMP;
	public TextMeshProUGUI removeTMP;
	public TextMeshProUGUI delTMP;
	public TextMeshProUGUI setTMP;





	// Use this for initialization
	void Start () {
		crntStickBtn.GetComponent<Button>().OnClickAsObservable().Subscribe(_ => showStickRemoveDialog());
		for (int i = 0; i < newStickBtns.Count; i++) {
			// Copying i gives each closure its own index; capturing the loop variable would leave
			// every handler with its final value.
			int index = i;
            newStickBtns[index].GetComponent<Button>().OnClickAsObservable().Subscribe(_ => {
                showStickHireDialog(index);
				crntStickIndex = index;
			});
        }
		removeBtn.OnClickAsObservable().Subscribe(_ => {
			// Removal is refused when the list already holds as many sticks as there are list
			// buttons.
			if (WagonMgr.Instance.newStickList.Count >= newStickBtns.Count) {
				WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("stickFull"));
				hideDialog();
			}
			else{
				removeStickFromWagon();
			}
			
		});
		delBtn.OnClickAsObservable().Subscribe(_ => removeStickFromList());
		stickBtn.OnClickAsObservable().Subscribe(_ => hireStick());
		ObservableLongPointerDownTrigger trigger = reloadBtn.gameObject.AddComponent<ObservableLongPointerDownTrigger>();

		// A long press on reload spends one crystal if the player has one, then calls
		// reloadStickList with 4 and redraws the list buttons.
		trigger.OnLongPointerDownAsObservable ().Subscribe (_ => {
            if (WagonMgr.Instance.checkStone(1)) {
                WagonMgr.Instance.consumeStone(1);
                WagonMgr.Instance.reloadStickList(4);
                updateNewStickList();
                WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("listReloaded"));
            }
            else{
                WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("noCrystal"));
            }
		});

		listLabelTMP.SetText(DBMgr.Instance.getStr("stickList"));
		reloadBtnTMP.SetText(DBMgr.Instance.getStr("reload"));
		removeTMP.SetText(DBMgr.Instance.getStr("remove"));
		delTMP.SetText(DBMgr.Instance.getStr("removeFromList"));
		setTMP.SetText(DBMgr.Instance.getStr("attach"));
	}

	public void initPnl(){
		// -1 marks the panel as closed with no wagon selected.
		crntWagonID = -1;
		gameObject.SetActive(false);
	}

	public void setPnl(int wagonID, StickAttr sa = null){
		crntWagonID = wagonID;

		// A null stick means the wagon's slot is empty, so the current-stick button is cleared and
		// hidden.
		if (sa == null) {
			crntStickBtn.initBtn();
		}
		else{
			crntStickBtn.setBtn(sa);
		}

		updateNewStickList();
		gameObject.SetActive(true);
	}

	public void updateNewStickList(){
		List<StickAttr> list = WagonMgr.Instance.referStickList();
		// Buttons beyond the list length are cleared and hidden, so a list of 3 fills buttons 0 to
		// 2.
		for (int i = 0; i < newStickBtns.Count; i++) {
			if (i < list.Count) {
				newStickBtns[i].setBtn(list[i]);			
			}
			else{
				newStickBtns[i].initBtn();
			}
		}
	}

	public void showStickRemoveDialog(){
		removeDialog.SetActive(true);
	}

	public void showStickHireDialog(int index){
		// Places the hire bubble 24 units below the pressed list button.
		hireBubble.localPosition = newStickBtns[index].transform.localPosition + Vector3.up * -24;
		hireDialog.SetActive(true);
	}

	public void removeStickFromWagon(){
		WagonMgr.Instance.removeStickFromWagon(crntWagonID, crntStickBtn.crntSA);
		updateNewStickList();
		WagonMgr.Instance.updateUgPnl();
		hideDialog();
	}

	public void hireStick(){
		// The cost is checked before it is consumed. The wagon's current stick is removed before
		// the chosen list stick is set at crntStickIndex, and the refresh runs again after
		// setting.
		if (WagonMgr.Instance.checkMoney(newStickBtns[crntStickIndex].crntSA.getHireCost())) {
			WagonMgr.Instance.consumeMoney(newStickBtns[crntStickIndex].crntSA.getHireCost());
			removeStickFromWagon();
			WagonMgr.Instance.setStickToWagon(crntWagonID, crntStickIndex);
			updateNewStickList();
			WagonMgr.Instance.updateUgPnl();
		}
		else{
			WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("noMoney"));
		}
		
		hideDialog();
	}

	public void removeStickFromList(){
		WagonMgr.Instance.removeStickFromList(crntStickIndex);
		updateNewStickList();
		WagonMgr.Instance.updateUgPnl();
		hideDialog();
	}

	public void hideDialog(){
		removeDialog.SetActive(false);
		hireDialog.SetActive(false);
	}

	public void closePnl(){
		initPnl();
	}



}

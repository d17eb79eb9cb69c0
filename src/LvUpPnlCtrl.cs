/*
 * Displays the next trader level and its cost. On a button press it asks WagonMgr to level up,
 * closing on success or showing a no-money message while staying open.
 */
using System;
using UniRx;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LvUpPnlCtrl : MonoBehaviour {
	public TextMeshProUGUI lvTMP;
	public TextMeshProUGUI costTMP;
	public Button lvupBtn;

	// Use this for initialization
	void Start () {
		lvupBtn.OnClickAsObservable().Subscribe(_ => lvUpBtnPressed());
	}

    public void initPnl(){
		lvTMP.SetText(string.Empty);
		costTMP.SetText(string.Empty);
		gameObject.SetActive(false);
	}

	public void setPnl(int nextLv, int cost){
		gameObject.SetActive(true);
		lvTMP.SetText(nextLv.ToString());
		// N0 adds group separators and no decimals, so 12500 shows as 12,500G in a culture that
		// uses commas.
		costTMP.SetText(cost.ToString("N0") + "G");
	}

	public void closePnl(){
		initPnl();
	}

	public void lvUpBtnPressed(){
		bool do_lvup = WagonMgr.Instance.lvupTrader();
		if (do_lvup) {
			closePnl();
		}
		else{
			WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("noMoney"));
		}
	}
}

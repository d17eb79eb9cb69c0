/*
 * Shows and hides the in-app purchase panel. setPnl activates it and fills the title and every
 * buy-button label from DBMgr's localized strings, while closePnl reuses initPnl to hide it.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

public class IAPPnlCtrl : MonoBehaviour {
	public TextMeshProUGUI labelTMP;
	public List<TextMeshProUGUI> buyBtnTMPs = new List<TextMeshProUGUI>();

	// Use this for initialization
    public void initPnl(){
		gameObject.SetActive(false);
	}

	public void setPnl(){
		gameObject.SetActive(true);
		labelTMP.SetText(DBMgr.Instance.getStr("inAppPurchase"));
		for (int i = 0; i < buyBtnTMPs.Count; i++) {
			buyBtnTMPs[i].SetText(DBMgr.Instance.getStr("buy"));
		}
	}

	public void closePnl(){
		initPnl();
	}



}

/*
 * Shows the result of an interstitial ad and pays the player a gold bonus scaled by trader level.
 * Closing the panel resumes the wagon.
 */
using UniRx;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InterstitialPnlCtrl : MonoBehaviour {
	public TextMeshProUGUI msgTMP;

	// Use this for initialization
    public void initPnl(){
		msgTMP.SetText(string.Empty);
        gameObject.SetActive(false);
	}

    public void setPnl(bool success){
        gameObject.SetActive(true);
        int gold = 0;
        // Gold is credited before the message shows. At trader level 3 a success pays 3 * 200 =
        // 600 and a failure pays 3 * 10 = 30.
        if (success) {
            gold = WagonMgr.Instance.traderLv.Value * 200;
            WagonMgr.Instance.addMoney(gold);
            msgTMP.SetText(string.Format(DBMgr.Instance.getStr("adSponser"), gold));
        }
        else {
            gold = WagonMgr.Instance.traderLv.Value * 10;
            WagonMgr.Instance.addMoney(gold);
            msgTMP.SetText(string.Format(DBMgr.Instance.getStr("foundMoney"), gold));
        }
	}

	public void closePnl(){
		initPnl();
        WagonMgr.Instance.resumeWagon();
    }

}

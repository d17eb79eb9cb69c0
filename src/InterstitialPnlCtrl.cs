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
        if (success) {
            gold = SingletonMonoBehaviour<WagonMgr>.Instance.traderLv.Value * 200;
            SingletonMonoBehaviour<WagonMgr>.Instance.addMoney(gold);
            msgTMP.SetText(string.Format(SingletonMonoBehaviour<DBMgr>.Instance.getStr("adSponser"), gold));
        }
        else {
            gold = SingletonMonoBehaviour<WagonMgr>.Instance.traderLv.Value * 10;
            SingletonMonoBehaviour<WagonMgr>.Instance.addMoney(gold);
            msgTMP.SetText(string.Format(SingletonMonoBehaviour<DBMgr>.Instance.getStr("foundMoney"), gold));
        }
	}

	public void closePnl(){
		initPnl();
        SingletonMonoBehaviour<WagonMgr>.Instance.resumeWagon();
    }

}

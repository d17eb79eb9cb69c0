/*
 * A simple result panel: setPnl shows it with the given text, and closePnl hides it through
 * initPnl.
 */
using UniRx;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RewardPnlCtrl : MonoBehaviour {
	public TextMeshProUGUI rewardTMP;

	// Use this for initialization
    public void initPnl(){
		gameObject.SetActive(false);
	}

	public void setPnl(string str){
		gameObject.SetActive(true);
		rewardTMP.SetText(str);
	}

	public void closePnl(){
		initPnl();
	}



}

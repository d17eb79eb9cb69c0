/*
 * Shows one stick's icon, its description and, when showCost is set, its hire cost. initBtn sets
 * crntSA to null and hides the button, which is how an empty slot is represented.
 */
using UniRx;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StickStatsBtnCtrl : MonoBehaviour {
	public Image stickIcon;
	public TextMeshProUGUI statsTMP;
	public TextMeshProUGUI costTMP;
	public StickAttr crntSA;
	public bool showCost = true;

	public void initBtn(){
		crntSA = null;
		statsTMP.SetText(string.Empty);
		stickIcon.sprite = DBMgr.Instance.getEmptySpr();
		if (showCost) {
			costTMP.SetText(string.Empty);
		}
		gameObject.SetActive(false);
	}

	public void setBtn(StickAttr sa){
		crntSA = sa;
		stickIcon.sprite = DBMgr.Instance.getIconSpr(sa.spriteID);
		gameObject.SetActive(true);
		statsTMP.SetText(crntSA.getStickDes());
		if (showCost) {
			costTMP.SetText(sa.getHireCostStr());
		}
	}
}

/*
 * A sell slot button. initBtn shows a lock icon and disables the button while keeping it visible,
 * and setBtn shows the item's sprite with its name and price on two lines.
 */
using UniRx;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SellBtnCtrl : MonoBehaviour {
	public Button thisBtn;
	public TextMeshProUGUI priceTMP;
	public Image icon;

	public void initBtn(){
		icon.sprite = DBMgr.Instance.getLockSpr();
		thisBtn.interactable = false;
		priceTMP.SetText(string.Empty);
	}

	public void setBtn(Sprite spr, string name, string price){
		icon.sprite = spr;
		thisBtn.interactable = true;
		priceTMP.SetText(name + "\n" + price);
	}
}

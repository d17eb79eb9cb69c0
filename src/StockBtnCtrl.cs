/*
 * Shows one stock item's icon and quantity as an interactable button. initBtn clears crntIA, then
 * disables and hides the button for an empty slot.
 */
using UniRx;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StockBtnCtrl : MonoBehaviour {
	public Button thisBtn;
	public TextMeshProUGUI qtyTMP;
	public Image icon;
	public ItemAttr crntIA;

	public void initBtn(){
		icon.sprite = DBMgr.Instance.getEmptySpr();
		thisBtn.interactable = false;
		qtyTMP.SetText(string.Empty);
		crntIA = null;
		gameObject.SetActive(false);
	}

	public void setBtn(ItemAttr ia){
		crntIA = ia;
		icon.sprite = DBMgr.Instance.getItemSpr(ia.itemID);
		thisBtn.interactable = true;
		gameObject.SetActive(true);
		qtyTMP.SetText(ia.itemQty.ToString());
	}
}

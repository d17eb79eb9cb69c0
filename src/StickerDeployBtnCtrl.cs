/*
 * Shows a deploy slot. setBtn with the default -1 shows the slot with its icon hidden, while any
 * other sprite ID shows that icon.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StickerDeployBtnCtrl : MonoBehaviour {

    public Image stickIcon;

	// Use this for initialization
	public void initBtn(){
		gameObject.SetActive(false);
	}

	public void setBtn(int spriteID = -1){
        if (spriteID == -1) {
            stickIcon.sprite = DBMgr.Instance.getEmptySpr();
            stickIcon.gameObject.SetActive(false);
        }
        else{
            stickIcon.sprite = DBMgr.Instance.getIconSpr(spriteID);
            stickIcon.gameObject.SetActive(true);
        }
		gameObject.SetActive(true);
	}


}

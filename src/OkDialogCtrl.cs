/*
 * Message dialog with an OK button and an optional Cancel button. setOkDialog fills it and fades
 * it in. A button press reports to the callback, then the dialog fades out and is handed to
 * EntityMgr.destroyDialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class OkDialogCtrl : MonoBehaviour {

	/// <summary>
	/// Receives true for OK and false for Cancel. On OK, the return value decides whether the
	/// dialog closes.
	/// </summary>
	public delegate bool OkCallback( bool isOk );
	OkCallback thisCallback;
	TextMeshProUGUI msgTMP;
	CanvasGroup thisCG;
	Text okBtnText;
	Text cancelBtnText;
	public bool isSet;
	public bool okOnly;
	GameObject cancelBtn;
	protected float fadetime = 0.4f;
	
	void Awake () {
		msgTMP = GetComponentInChildren<TextMeshProUGUI>();
		thisCG = GetComponent<CanvasGroup>();
		okBtnText = transform.Find( "Btns" ).Find( "okBtn" ).GetComponentInChildren<Text>();
		cancelBtnText = transform.Find( "Btns" ).Find( "cancelBtn" ).GetComponentInChildren<Text>();
		cancelBtn = transform.Find( "Btns" ).Find( "cancelBtn" ).gameObject;
	}

	public void setOkDialog( string str, bool canCancel, OkCallback callback ){
		msgTMP.SetText( str );
		// Added to any callbacks already stored, so each subscribed callback is called on a press.
		thisCallback += callback;
		isSet = true;
		okOnly = !canCancel;
		cancelBtn.gameObject.SetActive( canCancel );
		thisCG.DOFade( 1f, fadetime );
	}
	
	public void setBtnText( string okText, string cancelText ){
		okBtnText.text = okText;
		cancelBtnText.text = cancelText;
	}

	public virtual void okBtnPressed(){
		bool okPressed = true;
		// With several subscribed callbacks, the multicast call returns the last one's result.
		if( thisCallback != null ){ okPressed = thisCallback( true ); }
		if( okPressed ){
			StartCoroutine( aDestroyDialog() );
		}
	}
	
	public void cancelBtnPressed(){
		// Cancel ignores the returned value and always closes.
		if( thisCallback != null ){ thisCallback( false ); }
		StartCoroutine( aDestroyDialog() );
	}

	public IEnumerator aDestroyDialog(){
		// Blocks further clicks during the fade, so a button cannot start a second close.
		thisCG.blocksRaycasts = false;
		thisCG.DOFade( 0f, fadetime );
		yield return new WaitForSeconds( fadetime );
		EntityMgr.Instance.destroyDialog( gameObject );
	}
}

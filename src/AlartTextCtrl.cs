/*
 * Shows a text alert that stays for lifeTime seconds, then fades its CanvasGroup to zero over
 * fadeTime and destroys its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;

public class AlartTextCtrl : MonoBehaviour {

	public TextMeshProUGUI thisTMP;
	[SerializeField] CanvasGroup thisCG;
	float lifeTime = 1f;
	float fadeTime = 0.4f;

	public void setAlartText( string str, float lifeTime = 1f ){
		thisTMP.SetText( str );
		this.lifeTime = lifeTime;
		StartCoroutine( "autoDestroy" );
	}

	IEnumerator autoDestroy(){
		yield return new WaitForSeconds( lifeTime );
		thisCG.DOFade( 0f, fadeTime ).OnComplete( () => { Destroy( gameObject ); } );
	}	

}

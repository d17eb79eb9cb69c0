/*
 * Links each toggle to the CanvasGroup at the same index, so a tab's panel is visible and
 * clickable only while its toggle is on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using TMPro;

public class CGTabCtrl : MonoBehaviour {

	public List<Toggle> Tgls;
	public List<CanvasGroup> CGs;

	public List<GameObject> badge;
	public List<TextMeshProUGUI> badgeTMP;

	void Start () {
		for( int i=0 ; i<Tgls.Count ; i++ ){
			// Copied so each closure keeps its own index rather than the shared loop variable.
			int index = i;
			Tgls[ index ].OnValueChangedAsObservable().Subscribe( isOn => {
				CGs[ index ].alpha = ( isOn ? 1 : 0 );
				CGs[ index ].blocksRaycasts = isOn;
			});
		}
	}

	[ContextMenu("resetInspector")]
	public void resetInspector(){
		Tgls = transform.Find( "Tgls" ).GetComponentsInChildren<Toggle>().ToList();
		CGs = transform.Find( "CGs" ).GetComponentsInChildren<CanvasGroup>().ToList();
	}
}

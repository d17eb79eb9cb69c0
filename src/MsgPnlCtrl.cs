/*
 * Slides a message panel in from dir while fading it in, holds it for lifeTime, then slides and
 * fades it out and hides the object. A pointer press or a new message finishes the running
 * sequence at once.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MsgPnlCtrl : MonoBehaviour
    , IPointerDownHandler
{
	[SerializeField] float lifeTime = 2f;
	Transform thisPnlImg;
	CanvasGroup thisCG;
	TextMeshProUGUI thisTMP;
	public Vector2 dir = Vector2.right*10f;
	Coroutine cAutoDisable;
	Sequence fadeInOutSeq;

    void Awake () {
		thisPnlImg = transform.Find( "bgPnl" );
		thisTMP = thisPnlImg.GetComponentInChildren< TextMeshProUGUI >();
		thisCG = GetComponent<CanvasGroup>();
    }
	public void setPnl( string str, float delay = 0f ){
		// Completing the old sequence runs its hide callback first, so the panel is reset before
		// it is shown again below.
		if( fadeInOutSeq != null ){ fadeInOutSeq.Kill( true ); }
		gameObject.SetActive( true );
		thisPnlImg.localPosition = dir;
		thisCG.blocksRaycasts = true;
		thisTMP.SetText( str );
		
		fadeInOutSeq = DOTween.Sequence();
		// An optional delay goes ahead of the slide-in. Zero or negative adds no wait.
		if( 0 < delay ){
			fadeInOutSeq.AppendInterval( delay );
		}
		fadeInOutSeq.Append(
			thisPnlImg.DOLocalMove( Vector3.zero, 0.4f )
		).Join( thisCG.DOFade( 1f, 0.2f ) )
		.AppendInterval( lifeTime )
		.Append(
			thisPnlImg.DOLocalMove( dir, 0.4f )
		).Join( thisCG.DOFade( 0f, 0.2f ) )
		.AppendCallback(
			()=>{ thisCG.blocksRaycasts = false; thisPnlImg.localPosition = Vector3.zero; gameObject.SetActive( false ); }
		);
		fadeInOutSeq.Play();
	}

	public void OnPointerDown(PointerEventData ped)
    {
		fadeInOutSeq.Complete( true );
	}
}

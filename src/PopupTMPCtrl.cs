/*
 * Pops world-space text with a punch scale, fades it toward 30% alpha while it rises 0.6 units
 * over one second, then completes any remaining tweens and destroys the object.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class PopupTMPCtrl : MonoBehaviour {

    public TextMeshPro thisTMP;
    float initLifeTime = 1f;

    public void setPopupText( string str ){
        thisTMP.SetText( str );

        Vector3 moveOffset = Vector3.up*0.6f;
        transform.DOPunchScale( Vector3.one, 0.2f, 10, 1f );
        thisTMP.DOFade( 0.3f, initLifeTime ).SetEase( Ease.InExpo );
        transform.DOLocalMove( transform.localPosition +moveOffset, initLifeTime ).SetEase( Ease.Linear )
        .OnComplete(()=>{autoDestroy();});
    }


    void autoDestroy(){
        transform.DOComplete();
        Destroy( gameObject );
    }

}

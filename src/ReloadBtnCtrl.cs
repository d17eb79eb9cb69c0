/*
 * Tells a tap apart from a one-second hold. Pointer down starts a coroutine that fills timerBar
 * and sets btnIsLongPressed when the hold completes. Pointer up stops it and resets the bar, and
 * if the hold was too short it shows a long-press hint.
 */
using System.Collections.Generic;
using System.Collections;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ReloadBtnCtrl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private float crntTime;
	private float duration = 1.0f;
	// Button Top Bar
	public Slider timerBar;
	public bool btnIsPressed;
	public bool btnIsLongPressed;

	private Coroutine btnCoroutine = null;

	public void btnDown()
	{
		btnIsPressed = true;
		btnIsLongPressed = false;
		timerBar.value = 0.0f;
		btnCoroutine = StartCoroutine(judgelongPress(duration, btnLongPress));
	}

	public void btnLongPress(){
		btnIsLongPressed = true;
	}

	public void btnUp()
	{
		btnIsPressed = false;
		if (!btnIsLongPressed) {
			WagonMgr.Instance.showMsgPnl(DBMgr.Instance.getStr("longPressToReload"));
		}
		btnIsLongPressed = false;
		timerBar.value = 0.0f;
		if (btnCoroutine != null) {
			StopCoroutine(btnCoroutine);
		}
	}


    public IEnumerator judgelongPress(float time, UnityAction callback)
    {
		crntTime = 0.0f;
     	// The loop is bounded by the duration field rather than the time argument, so the hold
     	// lasts 1 second whatever is passed.
     	while (crntTime < duration)
		{
        	crntTime += Time.deltaTime;
			timerBar.value = crntTime;
            yield return null;
        }
		timerBar.value = 0.0f;
        callback();
    }



	// when button down.
	public void OnPointerDown( PointerEventData eventData ){
		btnDown();
	}


	// when button up.
	public void OnPointerUp( PointerEventData eventData )
	{
		btnUp();
	}

}

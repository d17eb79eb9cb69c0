/*
 * Detects a press held for one second. Pointer down starts a countdown coroutine that calls
 * btnLongPress when it runs out, and pointer up stops it first. Subclasses override btnLongPress
 * to act.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class LongPressImpl : MonoBehaviour
    , IPointerDownHandler
    , IPointerUpHandler
{

    private float crntTime;
    public bool btnIsPressed;
    public bool btnIsLongPressed;
    private float longPressDuration = 1f;
    private Coroutine btnCoroutine;

    public void btnDown(){
        btnIsPressed = true;
        btnIsLongPressed = false;
        btnCoroutine = StartCoroutine( judgelongPress( longPressDuration, btnLongPress ) );
    }

    public virtual void btnLongPress(){
        Debug.Log( "long pressed." );
    }
    
    public void btnUp(){
        btnIsPressed = false;
        btnIsLongPressed = false;
        if( btnCoroutine != null ){
            StopCoroutine( btnCoroutine );
        }
    }

    public IEnumerator judgelongPress( float time, UnityAction callback ) {
        crntTime = time;
        // Counts down by frame time, so the callback fires on the first frame after at least
        // `time` seconds of held press.
        while( 0f < crntTime ) {
            crntTime -= Time.deltaTime;
            yield return null;
        }
        callback();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        btnDown();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        btnUp();
    }
}

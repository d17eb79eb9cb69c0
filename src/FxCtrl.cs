/*
 * Plays a sprite effect and can shake the main camera. startFx either steps through the sprites
 * once, waits for any shake and destroys the object, or loops them for a set time. While shaking,
 * a coroutine updates a signed, decaying offset. Render callbacks move the camera by that offset
 * before rendering and restore it afterward, and static fields let several effects share one frame
 * so only the largest offset is applied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FxCtrl : MonoBehaviour {
    /// <summary>
    /// CAMERA SHAKE
    /// </summary>

    [Header( "CAMERA SHAKE" )]

    public bool shakeCam;
    private Camera targetCam;
    [Range( 0.0f, 180.0f )]
    public float shakeAngle = 90.0f;
    public float shakeDuration = 0.5f;
    [Range( 1, 20 )]
    public int shakeRepeat = 1;
    [Range( 0.0f, 0.1f )]
    [Tooltip( "Will change the camera position every step seconds (every frame if 0)" )]
    public float shakeStep = 0.03f;
    [Range( 0.01f, 1.0f )]
    public float shakeStrength = 0.1f;
    public bool randomShakeAngle;

    public float shakeDelay;

    [Tooltip( "Decrease the shake strength as the camera moves further away from the effect" )]
    public bool useFalloff;
    [Tooltip( "Distance between effect and camera at which the shake starts to linearly decrease" )]
    public float falloffMin = 10;
    [Tooltip( "Distance between effect and camera over which the shake effects is ignored" )]
    public float falloffMax = 20;

    /// <summary>
    /// Shared by every instance, so the position saved on a frame's first pre-render is the one
    /// every effect restores after rendering.
    /// </summary>
    private static Vector3 camInitPos;
    Coroutine shakeCoroutine;
    private float shakeOffset;
    private bool camIsShaking;

    /// <summary>
    /// Frame number and largest offset applied so far this frame. Both are reset when pre-render
    /// first sees a new frame.
    /// </summary>
    private static int lastFrame = -1;
    private static float crntFrameMaxPow = -1.0f;

    SpriteRenderer thisSR;
    public List<Sprite> animSpr;
    public float animDuration;
    public float animInterval = 0.2f;
    
    void Awake () {
        thisSR = GetComponentInChildren<SpriteRenderer>();
        targetCam = Camera.main;

        if( 0 < animSpr.Count ){
            thisSR.sprite = animSpr[0];
        }
    }

    [ContextMenu("startFx")]
    public void startFx( float duration = 0f ){

        animDuration = duration;
        // A positive duration loops the sprites for that long. Zero or less plays them once, with
        // the camera shake if shakeCam is set.
        if( duration > 0f ){
            StartCoroutine( cLoopAnim() );
        }
        else{
            StartCoroutine( cAnimSpr() );
        }
    }

    private void OnDisable() {
        // Stopping coroutines skips the end of cShakeCam, so the render callbacks are removed here
        // when shakeCam is set.
        StopAllCoroutines();
        if( !shakeCam ){
            return ;
        }
        Camera.onPreRender -= OnCamPreRender;
        Camera.onPostRender -= OnCamPostRender;
    }

    //だんたい、こんなの
    private void OnCamPreRender( Camera cam ) {
        if( !camIsShaking ){
            return ;
        }
        //shake優先度の設定関連
        if( cam != targetCam ){
            return ;
        }
        // The first call on a new frame saves the camera's real position and clears the frame
        // maximum, so offsets from earlier frames never build up.
        if( lastFrame < Time.frameCount ){
            camInitPos = cam.transform.position;
            lastFrame = Time.frameCount;
            crntFrameMaxPow = -1f;
        }
        // Only an offset larger than one already applied this frame moves the camera, and each
        // move starts again from camInitPos.
        if( shakeOffset > crntFrameMaxPow ){
            crntFrameMaxPow = shakeOffset;

            // Turns the camera's right axis by shakeAngle about its forward axis: 0 shakes along
            // the camera's right and 90 along its up.
            Vector3 onPlaneAxis = Quaternion.AngleAxis( shakeAngle, cam.transform.forward ) * cam.transform.right;

            cam.transform.position = camInitPos +onPlaneAxis.normalized *shakeOffset;
        }
    }

    private void OnCamPostRender( Camera cam ) {
        if( !camIsShaking ){
            return ;
        }
        if( cam != targetCam ){
            return ;
        }
        // Undoes the pre-render move, so the transform holds its real position between frames.
        cam.transform.position = camInitPos;
    }

    public void DoEndAction(){
        Destroy( gameObject );
    }

    public void StartCameraShake() {
        // Stops any running shake first, which removes the callbacks, so the subscriptions below
        // are never doubled.
        StopCameraShake();
        Camera.onPreRender += OnCamPreRender;
        Camera.onPostRender += OnCamPostRender;
        shakeOffset = 0.0f;
        camIsShaking = true;
        shakeCoroutine = StartCoroutine( cShakeCam() );
    }

    public void StopCameraShake() {
        camIsShaking = false;
        if( shakeCoroutine != null ){
            StopCoroutine( shakeCoroutine );
        }
        Camera.onPreRender -= OnCamPreRender;
        Camera.onPostRender -= OnCamPostRender;
    }

    IEnumerator cAnimSpr(){

        if( shakeCam ){
            StartCameraShake();
        }
        // Awake already shows sprite 0, so this starts at index 1, with each sprite shown after
        // animInterval.
        for( int i=1; i<animSpr.Count; i++ ){
            yield return new WaitForSeconds( animInterval );
            thisSR.sprite = animSpr[i];
        }
        yield return new WaitForSeconds( animInterval );
        // Keeps the object alive until the shake ends.
        while( camIsShaking ){
            yield return null;
        }
        
        DoEndAction();
    }

    IEnumerator cLoopAnim(){
        float t = 0f;
        int index = 0;
        while( t<animDuration ){
            yield return new WaitForSeconds( animInterval ); 
            thisSR.sprite = animSpr[ index ];
            // Wraps to 0 after the last sprite: with 3 sprites the order is 0, 1, 2, 0 and so on.
            index = ( index >= animSpr.Count -1 ) ? 0 : index+1;
            // Counts waited time in interval steps. A duration of 0.5 with an interval of 0.25
            // shows two sprites.
            t+= animInterval;
            Debug.Log("time:"+t);
        }
        DoEndAction();
    }

    //こんな感じで画面揺らす。
    IEnumerator cShakeCam() {
        yield return new WaitForSeconds( shakeDelay );
        float t = 0.0f;
        float sign = 1.0f;
        float step = 0.0f;
        float falloff = 0.0f;
        shakeOffset = 0.0f;
        int repeat = shakeRepeat;
        while( t < shakeDuration ) {
            // step collects frame time, and the offset changes only once step passes shakeStep.
            // With a shakeStep of 0, it changes every frame.
            step += Time.deltaTime;
            if( step > shakeStep ) {
                step = 0.0f;
                if( useFalloff ) {
                    float distance = Vector3.Distance( targetCam.transform.position, transform.position );
                    // The falloff is 1 up to falloffMin, 0 beyond falloffMax and linear between.
                    // With min 10, max 20 and distance 15, it is 0.5.
                    falloff = 1 - Mathf.Clamp01( ( distance - falloffMin ) / ( falloffMax - falloffMin ) );
                }
                if( ( falloff > 0 ) || !useFalloff ) {
                    // The amplitude decays linearly to 0 over shakeDuration and the sign flips
                    // each step. Strength 0.1 halfway through gives ±0.05.
                    shakeOffset = Mathf.Lerp( ( useFalloff ? shakeStrength * falloff : shakeStrength ), 0, Mathf.Clamp01( t / shakeDuration ) ) * sign;
                    sign *= -1.0f;
                    // A new random angle is picked after each minus step, so each plus and minus
                    // pair shares one direction.
                    if( randomShakeAngle && sign > 0 ) {
                        shakeAngle = Random.Range( 0f, 180f );
                    }
                }
            }
            t += Time.deltaTime;
            yield return null;
            // Each remaining repeat rewinds t by one duration, which restarts the decay. When
            // repeat reaches 0, t stays past the end and the loop exits.
            if( t >= shakeDuration ) {
                --repeat;
                if( repeat > 0 ) {
                    t -= shakeDuration;
                }
            }
        }
        shakeOffset = 0.0f;
        StopCameraShake();
   }
}

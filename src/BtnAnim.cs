/*
 * Scales its transform up to 1.04 while pressed, and tweens it back to unit scale on release or
 * when the pointer leaves.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class BtnAnim : MonoBehaviour
	, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{

	float duration;
	float pressedSize = 1.04f;

	public void OnPointerDown (PointerEventData eventData)
	{
		transform.DOScale( Vector3.one*pressedSize, duration );
	}
	
	public void OnPointerUp (PointerEventData eventData)
	{
		transform.DOScale( Vector3.one, duration );
	}
	
	public void OnPointerExit (PointerEventData eventData)
	{
		transform.DOScale( Vector3.one, duration );
	}
}

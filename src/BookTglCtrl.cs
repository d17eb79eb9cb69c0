/*
 * Base for one book slot toggle that holds an item of type T1. initTgl empties and hides it,
 * setTgl fills and shows it, and pointer events turn a press into a first or second click.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public abstract class BookTglCtrl<T1,T2> : MonoBehaviour, IPointerDownHandler, IPointerClickHandler {
	protected Image thisIcon;
	protected Toggle thisTgl;
	protected T1 thisAttr;
	protected T2 thisBook;

	[SerializeField] protected bool isSelected;

	protected virtual void Awake () {
		thisTgl = GetComponent<Toggle>();
		thisIcon = transform.Find( "icon" ).GetComponent<Image>();
	}

	protected abstract Sprite getEmptySpr();
	protected abstract Sprite getContentsSpr();

	public virtual void initTgl() {
		thisAttr = default(T1);
		gameObject.SetActive( false );
		thisTgl.isOn = false;
		thisIcon.sprite = getEmptySpr();
	}

	public virtual void setTgl( T1 attr ) {
		thisAttr = attr;
		gameObject.SetActive( true );
		thisTgl.isOn = false;
		thisIcon.sprite = getContentsSpr();
	}

	public void switchTglFlag( bool isActive ){
		thisTgl.isOn = isActive;
		if( isActive ){ OnFirstClick(); }
	}

	public void OnPointerDown( PointerEventData ped ) {
		// Records the on state at press time, so pressTgl can tell whether the toggle was already
		// on before this click.
		if( thisTgl.isOn ){
			isSelected = true;
		}
		else{
			isSelected = false;
		}
	}

	public void OnPointerClick( PointerEventData ped ){
		pressTgl();
	}

	/// <summary>
	/// On now but off at press time is a first click. On at both times, or off now, counts as a
	/// second click.
	/// </summary>
	public void pressTgl(){
		if( thisTgl.isOn ){
			if( !isSelected ){
				OnFirstClick();
			}
			else {
				OnSecondClick();
			}
		}
		else{
			OnSecondClick();
		}
	}

	public virtual void OnFirstClick() {
		if( thisAttr == null ){ return ; }
	}
	public virtual void OnSecondClick() {
		if( thisAttr == null ){ return ; }
	}
}

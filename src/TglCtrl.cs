/*
 * Abstract base for an icon toggle that holds one value of type T. setTgl stores the value, shows
 * the toggle and sets the content sprite, while initTgl resets the value to default, hides the
 * toggle and sets the empty sprite. A pointer press records whether the toggle was already on, and
 * the click that follows uses that to choose OnFirstClick or OnSecondClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class TglCtrl<T> : MonoBehaviour
    ,IPointerDownHandler
    ,IPointerClickHandler
{
    [HideInInspector]
    public Image thisIcon;

    protected Toggle thisTgl;

    [SerializeField]
    protected T thisAttr;

    [SerializeField]
    protected bool isSelected;

    protected abstract Sprite getEmptySpr();
    protected abstract Sprite getContentsSpr();

    protected virtual void Awake()
    {
        thisTgl = GetComponent<Toggle>();

        // Requires a child named icon with an Image, or Awake throws.
        thisIcon = transform.Find("icon")
            .GetComponent<Image>();
    }

    public virtual void initTgl()
    {
        thisAttr = default(T);
        gameObject.SetActive(false);

        thisTgl.isOn = false;
        thisIcon.sprite = getEmptySpr();
    }

    public virtual void setTgl(T attr)
    {
        thisAttr = attr;
        gameObject.SetActive(true);
        thisTgl.isOn = false;
        thisIcon.sprite = getContentsSpr();
    }

    public void switchTglFlag(bool isActive)
    {
        thisTgl.isOn = isActive;
        if (isActive)
        {
            OnFirstClick();
        }
    }


    public void OnPointerDown(PointerEventData ped)
    {
        if (thisTgl.isOn)
        {
            isSelected = true;
        }
        else
        {
            isSelected = false;
        }
    }

    public void OnPointerClick(PointerEventData ped)
    {
        pressTgl();
    }

    /// <summary>
    /// Example: off at pointer down and on now calls OnFirstClick, on at pointer down calls
    /// OnSecondClick, and off now always calls OnSecondClick.
    /// </summary>
    public void pressTgl()
    {
        if (thisTgl.isOn)
        {
            if (!isSelected)
            {
                OnFirstClick();
            }
            else
            {
                OnSecondClick();
            }
        }
        else
        {
            OnSecondClick();
        }
    }

    public virtual void OnFirstClick()
    {
        // For a non-nullable value type T this test is always false, so it only stops null
        // references.
        if(thisAttr == null)
        {
            return;
        }

    }

    public virtual void OnSecondClick()
    {
        if(thisAttr == null)
        {
            return;
        }

    }
}

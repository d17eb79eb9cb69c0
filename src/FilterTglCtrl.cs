/*
 * Wraps one filter toggle, exposing its on state and switching it between a locked icon and an
 * item icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterTglCtrl : MonoBehaviour
{
  public Toggle thisTgl;
  public Image icon;

  public bool isOn
  {
    get { return thisTgl.isOn; }
    set { thisTgl.isOn = value; }
  }

  public void setTgl(int itemIndex)
  {
    // A toggle that is already interactable keeps its current icon, so it is set up only once.
    if (thisTgl.interactable == true)
    {
      return;
    }

    thisTgl.interactable = true;
    icon.sprite = DBMgr.Instance.getItemSpr(itemIndex);
  }

  public void lockTgl()
  {
    thisTgl.interactable = false;
    thisTgl.isOn = false;
    icon.sprite = DBMgr.Instance.getLockSpr();
  }
}

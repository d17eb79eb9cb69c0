/*
 * Shows a deploy slot button. The crew icon appears when a sprite ID is given; for the default -1
 * the icon gets the empty sprite and is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrewDeployBtnCtrl : MonoBehaviour
{
  public Image crewIcon;

  public void initBtn()
  {
    gameObject.SetActive(false);
  }

  public void setBtn(int spriteID = -1)
  {
    if (spriteID == -1)
    {
      crewIcon.sprite = DBMgr.Instance.getEmptySpr();
      crewIcon.gameObject.SetActive(false);
    }
    else
    {
      crewIcon.sprite = DBMgr.Instance.getIconSpr(spriteID);
      crewIcon.gameObject.SetActive(true);
    }

    gameObject.SetActive(true);
  }
}

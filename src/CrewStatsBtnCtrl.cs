/*
 * Shows one crew member's icon and description, plus the hire cost when showCost is set. initBtn
 * clears the button and hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;
using DG.Tweening;

public class CrewStatsBtnCtrl : MonoBehaviour
{
  [HideInInspector]
  public Image crewIcon;

  public TextMeshProUGUI statsTMP;
  public TextMeshProUGUI costTMP;

  public CrewAttr crntCA;

  public bool showCost = true;

  public void initBtn()
  {
    // Nulled so that code reading crntCA on a hidden button sees no crew member.
    crntCA = null;

    crewIcon.sprite = DBMgr.Instance.getEmptySpr();

    statsTMP.SetText(string.Empty);

    if (showCost == true)
    {
      costTMP.SetText(string.Empty);
    }

    gameObject.SetActive(false);
  }

  public void setBtn(CrewAttr ca)
  {
    crntCA = ca;

    crewIcon.sprite = DBMgr.Instance.getIconSpr(ca.spriteID);

    gameObject.SetActive(true);

    statsTMP.SetText(ca.getCrewDes());

    // With showCost off, costTMP is never written, so it may be left unassigned.
    if (showCost == true)
    {
      costTMP.SetText(ca.getHireCostStr());
    }
  }
}

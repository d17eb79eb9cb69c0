/*
 * Shows one upgrade's value and cost. When pressed, it asks WagonMgr for the upgrade matching the
 * button's position among its siblings.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpgradeBtnCtrl : MonoBehaviour
{
    public TextMeshProUGUI infoTMP;
    public TextMeshProUGUI costTMP;

    public void initBtn()
    {
        this.gameObject.SetActive(false);
    }

    public void updateBtn(string info, string cost)
    {
        this.gameObject.SetActive(true);

        infoTMP.SetText(info);
        costTMP.SetText(cost);

    }

    /// <summary>
    /// The sibling index selects the upgrade, so reordering the buttons changes which upgrade runs.
    /// </summary>
    public void ugBtnPressed()
    {
        WagonMgr.Instance.doUpgrade(this.transform.GetSiblingIndex());
    }

}

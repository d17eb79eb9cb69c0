/*
 * Shows a travel popup for one town and sends the main wagon there when confirmed. setPnl records
 * the town, places the panel at the town's position, and makes it visible and clickable. Every
 * exit path calls initPnl, which hides the panel and resets crntTownID to -1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using UniRx;

using UnityEngine.EventSystems;
using UniRx.Triggers;


public class TravelInfoPnlCtrl : MonoBehaviour
{
    [HideInInspector]public CanvasGroup thisCG;
    public int crntTownID;
    [HideInInspector]public TextMeshProUGUI infoTMP;

    public void initPnl()
    {
        crntTownID = -1;

        // Zero alpha and no raycast blocking, together with deactivation, stop the hidden panel
        // from catching clicks.
        thisCG.alpha = 0;
        thisCG.blocksRaycasts = false;
        this.gameObject.SetActive(false);
    }

    public void setPnl(int townID)
    {
        crntTownID = townID;
        thisCG.alpha = 1;
        thisCG.blocksRaycasts = true;

        transform.localPosition = TownMgr.Instance.getTownWorldPos(townID);
        this.gameObject.SetActive(true);
        infoTMP.SetText(TownMgr.Instance.getTravelInfo(townID));
    }

    public void infoBtnPressed()
    {
        TownMgr.Instance.showTownInfoPnl(crntTownID);
    }

    public void goBtnPressed()
    {
        // A wagon that is already moving is not redirected; a message is shown and the popup
        // closes.
        if(WagonMgr.Instance.mainWagon.isMoving.Value)
        {
            WagonMgr.Instance.showMsgPnl("Now traveling...");
            initPnl();
            return;
        }

        WagonMgr.Instance.moveMainWagonTo( crntTownID);

        initPnl();
    }

    public void closePnl()
    {
        AudioMgr.Instance.requestSfx(SfxType.tap);
        initPnl();
    }

}

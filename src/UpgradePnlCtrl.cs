/*
 * Runs the wagon upgrade screen for one wagon at a time. setPnl or the arrow buttons set
 * selectedWagonID and its WagonAttr, and updatePnl redraws from those: the shared capacity,
 * defence and repair upgrades, the wagon's name, image and status, its crew and sticker slots, the
 * main-wagon toggle, and which arrows work. Locked wagons show "???" text, a black-tinted image
 * and their unlock level. Start wires the slot, arrow and toggle handlers once and sets the
 * translated labels.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Collections.Generic;

using UniRx;

using UnityEngine.EventSystems;
using UniRx.Triggers;

using DG.Tweening;

using System.Numerics;

using UnityEngine.SceneManagement;


public class UpgradePnlCtrl : MonoBehaviour
{
    public Transform Crews;
    public Transform Stickers;

    /// <summary>
    /// resetInspector refills crewBtns and stickBtns but not ugBtns. updatePnl reads ugBtns entries
    /// 0 to 2 directly, so that list needs at least three entries.
    /// </summary>
    [HideInInspector] public List<UpgradeBtnCtrl> ugBtns;
    [HideInInspector] public List<CrewDeployBtnCtrl> crewBtns;
    [HideInInspector] public List<StickerDeployBtnCtrl> stickBtns;

    /// <summary>
    /// Changed only by setPnl and arrowBtnPressed. The slot handlers read it when clicked, so they
    /// always act on the wagon currently shown.
    /// </summary>
    int selectedWagonID;
    WagonAttr selectedWA;

    public Image wagonImg;

    public Image lockImg;

    public TextMeshProUGUI wagonNameTMP;
    public TextMeshProUGUI lockTMP;

    public TextMeshProUGUI autoTMP;
    public TextMeshProUGUI spdTMP;

    public Button LBtn;
    public Button RBtn;

    public TextMeshProUGUI capLabelTMP;
    public TextMeshProUGUI defLabelTMP;
    public TextMeshProUGUI rprLabelTMP;
    public TextMeshProUGUI upgradeLabelTMP;

    public Toggle wagonTgl;


    void Start()
    {
        for(int i= 0; i<crewBtns.Count; i++)
        {
            int index = i;
            this.crewBtns[index].GetComponent<Button>().OnClickAsObservable().Subscribe(x =>{

                // Slots react only on unlocked wagons. A filled slot opens the crew panel for that
                // crew member, and an empty slot passes -1.
                if(WagonMgr.Instance.checkWagonUnlocked(selectedWagonID)){
                    if(index < selectedWA.crewList.Count){
                        WagonMgr.Instance.showCrewPnl(selectedWagonID, index);
                    }else{
                        WagonMgr.Instance.showCrewPnl(selectedWagonID, -1);
                    }
                }
                
            });
        }

        for(int i= 0; i<stickBtns.Count; i++)
        {
            int index = i;
            this.stickBtns[index].GetComponent<Button>().OnClickAsObservable().Subscribe(x =>{

                // Same rule as the crew slots: only unlocked wagons react, and an empty sticker
                // slot passes -1.
                if(WagonMgr.Instance.checkWagonUnlocked(selectedWagonID)){
                    if(index < selectedWA.stickList.Count){
                        WagonMgr.Instance.showStickPnl(selectedWagonID, index);
                    }else{
                        WagonMgr.Instance.showStickPnl(selectedWagonID, -1);
                    }
                }
                
            });
        }

        this.LBtn.OnClickAsObservable().Subscribe(x => {
            this.arrowBtnPressed(-1);
        });
        this.RBtn.OnClickAsObservable().Subscribe(x => {
            this.arrowBtnPressed(1);
        });

        // Listens for a pointer click rather than a value change, so the isOn assignment in
        // updatePnl does not set the main wagon. After setting it, WagonMgr is asked to redraw the
        // upgrade panel.
        this.wagonTgl.OnPointerClickAsObservable().Subscribe(x => {
            WagonMgr.Instance.setMainWagon(selectedWagonID);
            WagonMgr.Instance.updateUgPnl();
        });

        capLabelTMP.SetText(DBMgr.Instance.getStr("capacity"));
        defLabelTMP.SetText(DBMgr.Instance.getStr("defence"));
        rprLabelTMP.SetText(DBMgr.Instance.getStr("repair"));
        upgradeLabelTMP.SetText(DBMgr.Instance.getStr("upgrade") + "\n<#C377A9><size=7>" + DBMgr.Instance.getStr("affectAllWagon"));
    }

    public void initPnl()
    {
        this.gameObject.SetActive(false);
    }

    public void setPnl(int wagonID)
    {
        selectedWagonID = wagonID;
        selectedWA = WagonMgr.Instance.getWagon(selectedWagonID);

        this.gameObject.SetActive(true);

        updatePnl();
    }

    public void updatePnl()
    {
        // The three upgrades show wagon-wide values from WagonMgr, so they are drawn the same way
        // whether the selected wagon is locked or not.
        ugBtns[0].updateBtn(
            WagonMgr.Instance.stockLimit + "<size=7> cap",
            "+20 cap\n "
            + WagonMgr.Instance.getUpgradeCostStr((int)GameMgr.WagonActionType.stockUp)
        );
        ugBtns[1].updateBtn(
            WagonMgr.Instance.baseDef + "<size=7> def",
            "+1 def\n "
            + WagonMgr.Instance.getUpgradeCostStr((int)GameMgr.WagonActionType.defUp)
        );
        ugBtns[2].updateBtn(
            WagonMgr.Instance.baseRpr + "<size=7> rpr",
            "+1 rpr\n "
            + WagonMgr.Instance.getUpgradeCostStr((int)GameMgr.WagonActionType.rprUp)
        );

        if(WagonMgr.Instance.checkWagonUnlocked(selectedWagonID))
        {
            wagonNameTMP.SetText(selectedWA.wagonName);
            
            // The main wagon shows the "myWagon" string. Any other unlocked wagon shows the "auto"
            // string with its reward; a reward of 50 gives "<auto> +50G".
            if(WagonMgr.Instance.crntWagonID == selectedWagonID){
                autoTMP.SetText("<#00B0C9>" + DBMgr.Instance.getStr("myWagon"));
            }else{
                autoTMP.SetText(DBMgr.Instance.getStr("auto") + " +" + selectedWA.getAutoReward() + "G");
            }

            spdTMP.SetText(selectedWA.getWagonDes());
            
            wagonImg.color = Color.white;
            wagonImg.sprite = DBMgr.Instance.getIconSpr(selectedWA.spriteID);
            lockImg.gameObject.SetActive(false);
        }else{
            wagonNameTMP.SetText("???");
            autoTMP.SetText("???G");
            spdTMP.SetText("???");
            wagonImg.color = Color.black;
            // A locked wagon keeps its own sprite, but the black tint shows only its outline.
            wagonImg.sprite = DBMgr.Instance.getIconSpr(selectedWA.spriteID);
            lockImg.gameObject.SetActive(true);
            lockTMP.SetText("Lv " + WagonMgr.Instance.getWagonUnlockLv(selectedWagonID));
        }

        // Slots below crewCap are shown: filled ones with the crew member's sprite, empty ones
        // with -1. Slots at or past crewCap are hidden. For example, crewCap 3 with one crew
        // member gives one sprite, two empty slots, and the rest hidden.
        for (int i = 0; i < crewBtns.Count; i++)
        {
            if (i < selectedWA.crewCap)
            {
                if (i < selectedWA.crewList.Count)
                {
                    crewBtns[i].setBtn(selectedWA.crewList[i].spriteID);
                }
                else
                {
                    crewBtns[i].setBtn(-1);
                }
            }
            else
            {
                crewBtns[i].initBtn();
            }
        }
        // Sticker slots follow the same rule, using stickCap and stickList.
        for (int i = 0; i < stickBtns.Count; i++)
        {
            if (i < selectedWA.stickCap)
            {
                if (i < selectedWA.stickList.Count)
                {
                    stickBtns[i].setBtn(selectedWA.stickList[i].spriteID);
                }
                else
                {
                    stickBtns[i].setBtn(-1);
                }
            }
            else
            {
                stickBtns[i].initBtn();
            }
        }


        // The main-wagon toggle appears only for unlocked wagons and is on only when the selected
        // wagon is the current main wagon.
        if(WagonMgr.Instance.checkWagonUnlocked(selectedWagonID)){
            wagonTgl.isOn = ( selectedWagonID == WagonMgr.Instance.crntWagonID );
            wagonTgl.gameObject.SetActive(true);
        }else{
            wagonTgl.gameObject.SetActive(false);
        }

        // Disables whichever arrow would leave the range 0 to maxWagonNum-1.
        if(selectedWagonID == 0){
            LBtn.interactable = false;
            RBtn.interactable = true;
        }else if(selectedWagonID == GameMgr.maxWagonNum-1){
            LBtn.interactable = true;
            RBtn.interactable = false;
        }else{
            LBtn.interactable = true;
            RBtn.interactable = true;   
        }
    }


    public void arrowBtnPressed(int num)
    {

        // Clamping keeps the ID in range, so a left press on wagon 0 redraws wagon 0. If getWagon
        // returns null, the redraw is skipped.
        selectedWagonID = Mathf.Clamp(selectedWagonID+num, 0, GameMgr.maxWagonNum-1);
        selectedWA = WagonMgr.Instance.getWagon(selectedWagonID);
        if(selectedWA == null) return;

        updatePnl();
    }


    public void closePnl()
    {
        AudioMgr.Instance.requestSfx(SfxType.tap);
        this.initPnl();
    }


    /// <summary>
    /// Run from the Inspector context menu. It rebuilds crewBtns and stickBtns from the children of
    /// Crews and Stickers and leaves ugBtns untouched.
    /// </summary>
    [ContextMenu("ResetInspector")]
    public void resetInspector()
    {
        GameMgr.tSetAllChildToList(Crews, crewBtns);
        GameMgr.tSetAllChildToList(Stickers, stickBtns);

    }

}

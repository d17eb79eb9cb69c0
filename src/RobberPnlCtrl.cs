/*
 * Runs the robber encounter. setPnl sets the robber's hit points from trader level and robber
 * tier, rolls a crystal drop chance and starts a countdown, and each tap subtracts the main
 * wagon's defense value. Emptying the bar before time runs out grants random items and possibly a
 * crystal, while a timeout reports a loss. Every outcome closes the panel and resumes the wagon,
 * and the run button resumes with no result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UniRx;
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RobberPnlCtrl : MonoBehaviour {
	public Button runBtn;
	public Button tapBtn;
	public Image robberImg;
	public Slider hpBar;
	public TextMeshProUGUI stoneTMP;
	public TextMeshProUGUI timerTMP;
	public int robberHP;
	Coroutine cCountDown;
	private float crntTime;
	public int crntRobberID;
	private int wagonAtk;
	private float stoneDropRate;
	/// <summary>
	/// Per-tier item roll counts and HP multipliers, both indexed by robberID, which must therefore
	/// be 0 to 3.
	/// </summary>
	private int[] robNum = new int[]{2,3,4,5};
	private float[] robCoef = new float[]{1.0f, 2.0f, 4.0f, 8.0f};
	public TextMeshProUGUI giveUpTMP;
	public TextMeshProUGUI eventMsgTMP;
	public TextMeshProUGUI tapTMP;

	// Use this for initialization
	void Start () {
		runBtn.OnClickAsObservable().Subscribe(_ => {
			WagonMgr.Instance.resumeWagon();
			closePnl();
		});
		tapBtn.OnClickAsObservable().Subscribe(_ => tapBtnPressed());
		giveUpTMP.SetText(DBMgr.Instance.getStr("giveUp"));
		eventMsgTMP.SetText(DBMgr.Instance.getStr("robber"));
		tapTMP.SetText(DBMgr.Instance.getStr("tap"));
	}

    public void initPnl(){
		// Reset here so a closed panel keeps no leftover drop chance.
		stoneDropRate = 0.0f;
		gameObject.SetActive(false);
	}

	public void setPnl(int robberID, float extraTime = 0){
		crntRobberID = robberID;
		robberHP = 10 + WagonMgr.Instance.traderLv.Value * 5;
		// Example: trader level 2 and robberID 1 give (10 + 10) * 2 = 40 HP.
		robberHP = Mathf.CeilToInt(robberHP * robCoef[robberID]);
		hpBar.maxValue = robberHP;
		hpBar.value = robberHP;

		if (UnityEngine.Random.value < WagonMgr.Instance.chanceRate) {
			stoneDropRate = 1.0f;
			stoneTMP.gameObject.SetActive(true);
			stoneTMP.SetText("<sprite=1><size=40%>\n" + DBMgr.Instance.getStr("crystal100"));
		}
		else{
			stoneDropRate = UnityEngine.Random.Range(0.0f, WagonMgr.Instance.dropRate);
			stoneTMP.gameObject.SetActive(false);
		}

		robberImg.sprite = DBMgr.Instance.getRobberSpr(robberID);
		wagonAtk = WagonMgr.Instance.getMainWagonDef();
		gameObject.SetActive(true);

		if(cCountDown != null)StopCoroutine(cCountDown);
		cCountDown = StartCoroutine(asyncCountDown(5f + extraTime));
	}


    public IEnumerator asyncCountDown(float time)
    {
		crntTime = time;
     	while (crntTime > 0.0f)
		{
        	crntTime -= Time.deltaTime;
			timerTMP.SetText(crntTime.ToString("N1"));
            yield return null;
        }
		wagonLose();
    }

	
	public void closePnl(){
		initPnl();
	}

	public void tapBtnPressed(){
		tShakeRobber();
		EntityMgr.Instance.createPopupUGUIonUIFront("-" + wagonAtk, robberImg.transform.localPosition);
		
		robberHP -= wagonAtk;
		hpBar.value = robberHP;
		if (robberHP <= 0) {
			wagonWin();
		}

	}

	private void wagonWin(){
		if(cCountDown != null)StopCoroutine(cCountDown);
		string str = string.Empty;
		// At trader level 2 itemQty is 8. Because the integer Random.Range excludes its upper
		// bound, each roll gives 1 to 7 units of an item ID from 0 through unlockedItemID.
		int itemQty = Mathf.CeilToInt(WagonMgr.Instance.traderLv.Value * 4.0f);

		for (int i = 0; i < robNum[crntRobberID]; i++) {
			int pID = UnityEngine.Random.Range(0,WagonMgr.Instance.unlockedItemID + 1);
			int qty = UnityEngine.Random.Range(1,itemQty);
			str += DBMgr.Instance.getItemStr(pID) + " x" + qty + "\n";
			WagonMgr.Instance.addItemQty(pID, qty, 0);
		}

		// A guaranteed-drop roll set the rate to 1, which Random.value never exceeds, so the
		// crystal is then certain.
		if (UnityEngine.Random.value <= stoneDropRate) {
			str += "<sprite=1> <#ff8080>x1 get!</color>\n";
			WagonMgr.Instance.addStone(1);
		}

		WagonMgr.Instance.showResultPnl(str);
		closePnl();
		WagonMgr.Instance.resumeWagon();
	}

	private void wagonLose(){
		WagonMgr.Instance.showResultPnl(DBMgr.Instance.getStr("lose"));
		closePnl();
		WagonMgr.Instance.resumeWagon();
	}


	private void tShakeRobber(){
		// Completing the previous punch first keeps repeated taps from drifting the image.
		robberImg.transform.DOComplete(false);
		robberImg.transform.DOPunchPosition(Vector3.right * 6.0f, 0.4f, 10, 1.0f);
	}




}

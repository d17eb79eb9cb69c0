/*
 * Runs the breakdown repair minigame. setPnl computes a repair target from trader level and repair
 * tier, rolls a golden-box chance and starts a countdown, and each tap adds the main wagon's
 * repair value toward the target. Reaching the target before the timer ends wins flying reward
 * boxes, and running out of time reports failure. Both outcomes close the panel and resume the
 * wagon, and the giveup button resumes with no result.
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

public class RepairPnlCtrl : MonoBehaviour {
	public Button giveupBtn;
	public Button tapBtn;
	public Image wagonImg;
	public Slider hpBar;
	public TextMeshProUGUI goldBoxTMP;
	public TextMeshProUGUI timerTMP;
	public TextMeshProUGUI hpTMP;
	public TextMeshProUGUI giveUpTMP;
	public TextMeshProUGUI eventMsgTMP;
	public TextMeshProUGUI tapTMP;
	public int wagonMHP;
	public int wagonCHP;
	Coroutine cCountDown;
	private float crntTime;
	private int crntRepairLv;
	private int wagonRepair;
	private float goldBoxRate;

	/// <summary>
	/// Multiplier per repair level. setPnl indexes it with repairLv, so repairLv must be 0 to 3.
	/// </summary>
	private float[] rprCoef = new float[]{1.0f, 2.0f, 4.0f, 8.0f};

	// Use this for initialization
	void Start () {
		giveupBtn.OnClickAsObservable().Subscribe(_ => {
			WagonMgr.Instance.resumeWagon();
			closePnl();
		});

		tapBtn.OnClickAsObservable().Subscribe(_ => tapBtnPressed());
		giveUpTMP.SetText(DBMgr.Instance.getStr("giveUp"));
		eventMsgTMP.SetText(DBMgr.Instance.getStr("breakDown"));
		tapTMP.SetText(DBMgr.Instance.getStr("tap"));
	}

    public void initPnl(){
		gameObject.SetActive(false);
	}

	public void setPnl(int wagonID, int repairLv, float extraTime = 0){

		// Example: trader level 3 and repair level 2 give (10 + 15) * 4 = 100 repair points
		// needed.
		wagonMHP = 10 + WagonMgr.Instance.traderLv.Value * 5;
		crntRepairLv = repairLv;
		wagonMHP = Mathf.CeilToInt(wagonMHP * rprCoef[crntRepairLv]);


		// A successful chanceRate roll shows the golden-box notice and fixes goldBoxRate at 1.
		// Otherwise the rate is a hidden random value below dropRate.
		if (UnityEngine.Random.value < WagonMgr.Instance.chanceRate) {
			goldBoxRate = 1.0f;
			goldBoxTMP.gameObject.SetActive(true);
			goldBoxTMP.SetText("<sprite=17><size=40%>\n" + DBMgr.Instance.getStr("goldenBox100"));
		}
		else{
			goldBoxRate = UnityEngine.Random.Range(0.0f, WagonMgr.Instance.dropRate);
			goldBoxTMP.gameObject.SetActive(false);
		}

		wagonCHP = 0;
		hpBar.maxValue = wagonMHP;
		hpBar.value = wagonCHP;
		hpTMP.SetText(wagonCHP + "/" + wagonMHP);
		wagonImg.sprite = DBMgr.Instance.getIconSpr(WagonMgr.Instance.mainWagon.thisWA.spriteID);
		wagonRepair = WagonMgr.Instance.getMainWagonRepair();
		gameObject.SetActive(true);

		// Stopping any earlier countdown keeps two timers from both calling wagonLose.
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
		tShakeWagon();
		EntityMgr.Instance.createPopupUGUIonUIFront(wagonRepair.ToString(), wagonImg.transform.localPosition);
		
		wagonCHP +=  wagonRepair;
		hpBar.value = wagonCHP;
		hpTMP.SetText(wagonCHP + "/" + wagonMHP);
		if (wagonCHP >= wagonMHP) {
			wagonWin();
		}
	}

	private void wagonWin(){
		if(cCountDown != null)StopCoroutine(cCountDown);
		// Random.Range with integers excludes the upper bound, so 3 or 4 boxes are requested.
		string str = WagonMgr.Instance.createFlyingBox(UnityEngine.Random.Range(3,5), goldBoxRate);
		WagonMgr.Instance.showResultPnl(str);
		closePnl();
		WagonMgr.Instance.resumeWagon();
	}

	private void wagonLose(){
		WagonMgr.Instance.showResultPnl(DBMgr.Instance.getStr("failed"));
		closePnl();
		WagonMgr.Instance.resumeWagon();
	}


	private void tShakeWagon(){
		// Completing any running tweens first keeps rapid taps from stacking scale and color
		// punches.
		wagonImg.transform.DOComplete(false);
		wagonImg.transform.DOPunchScale(Vector3.one * 0.2f, 0.4f, 10, 1.0f);
		wagonImg.DOComplete(false);
		wagonImg.color = Color.cyan;
		wagonImg.DOColor(Color.white, 0.4f);
	}




}

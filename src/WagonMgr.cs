/*
 * Runs the caravan trading layer as a scene singleton: it owns money, crystals, idle earnings,
 * experience, trader level, cargo and upgrade levels, and binds them to UI text, bars and buttons
 * through reactive properties subscribed in Start. Buying and selling go through addItemQty and
 * reduceItemQty, which keep itemList and stockNum in step with the capacity from MaxStock.
 * Movement of the main wagon can arm one pending random event timer that stops the wagon and opens
 * a robber, repair or interstitial panel. Levelling up spends money, then unlockFeature opens
 * towns, items, wagons and crew by fixed level tables. The reload methods rebuild actors, data
 * rows and indicators from the stored lists and counters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;
using UniRx;
using System;
using Google2u;

/// <summary>
/// Lists and IDs here are indexed by wagon UID: wagonList[i] holds the data and allWagonActors
/// holds one spawned actor per unlocked wagon, with mainWagon being the one the player drives.
/// </summary>
public class WagonMgr : SingletonMonoBehaviour<WagonMgr> {
	[HideInInspector]
	public WagonActorCtrl mainWagon;
	public List<WagonActorCtrl> allWagonActors = new List<WagonActorCtrl> ();
	/// <summary>
	/// Wagon UID of the player's wagon; moveDone ignores reports from any other wagon.
	/// </summary>
	public int crntWagonID = 0;
	/// <summary>
	/// Base cargo capacity before bonuses; reflectUpgrade rewrites it through the MaxStock setter.
	/// </summary>
	[HideInInspector]
	public int stockLimit = 30;
	/// <summary>
	/// Extra capacity from the big-wagon buff; non-zero only while bigWagonAsync is running.
	/// </summary>
	public int bonusStockNum = 0;
	/// <summary>
	/// Highest wagon UID unlocked so far; checkWagonUnlocked accepts every ID up to and including
	/// it.
	/// </summary>
	public int unlockedWagonID = 0;
	private int idleMoneyBase = 200;
	private int idleMoneyDelta = 100;
	public float extraSpeed = 100f;

	// UI
	public LongReactiveProperty moneyNum = new LongReactiveProperty (0);   // 売上金額
	public IntReactiveProperty stoneNum = new IntReactiveProperty (0);
	public IntReactiveProperty idleMoneyNum = new IntReactiveProperty (0);   // 挙動売上金額
	public IntReactiveProperty expNum = new IntReactiveProperty (0);   // 経験値
	[HideInInspector]
	public IntReactiveProperty stockNum;   // 在庫数
	public IntReactiveProperty traderLv = new IntReactiveProperty (1);   // 商会Lv
	[HideInInspector]
	public TextMeshProUGUI moneyTMP;
	[HideInInspector]
	public TextMeshProUGUI idleMoneyTMP;
	[HideInInspector]
	public TextMeshProUGUI stoneTMP;
	[HideInInspector]
	public TextMeshProUGUI stockTMP;
	[HideInInspector]
	public TextMeshProUGUI traderLvTMP;       // 商会Lv
	[HideInInspector]
	public Slider expBar;
		// ボタン
	[HideInInspector]
	public Button upgradeBtn;
	[HideInInspector]
	public GameObject notifImg;
	[HideInInspector]
	public Button idleMoneyBtn;  // 挙動売上金額
	[HideInInspector]
	public Button helpBtn;
	[HideInInspector]
	public GameObject helpPnl;
	public GameObject jaHelpPnl;
	public GameObject enHelpPnl;
		// ポップアップ
	[HideInInspector]
	public UpgradePnlCtrl upgradePnl;    // アップグレード
	[HideInInspector]
	public CrewSelPnlCtrl crewPnl;       // 乗組員一覧
	[HideInInspector]
	public StickSelPnlCtrl stickPnl;       // 杖一覧
	[HideInInspector]
	public RewardPnlCtrl unlockedPnl;
	[HideInInspector]
	public Texture2D groundTexture;
		// イベント
	[HideInInspector]
	public AdPnlCtrl adPnl;              // バフイベント
	[HideInInspector]
	public RobberPnlCtrl robberPnl;      // 盗賊イベント
	[HideInInspector]
	public RepairPnlCtrl repairPnl;      // 荷台の修理
	[HideInInspector]
	public InterstitialPnlCtrl interstitialPnl;      // インタースティシャル広告
	[HideInInspector]
	public TextMeshProUGUI bonusTMP;
	[HideInInspector]
	public RewardPnlCtrl resultPnl;
	[HideInInspector]
	public MsgPnlCtrl msgPnl;            // 各種メッセージ
	[HideInInspector]
	public LvUpPnlCtrl lvUpPnl;          // レベルアップ
	[HideInInspector]
	public IAPPnlCtrl IAPPnl;            // IAP
	[HideInInspector]
	public Transform idleMoneyArrowImg;  // 挙動売り上げ金額が上限になったことを伝える
	[HideInInspector]
	public Transform expArrowImg;  // 経験値が上限に達したことを伝える
		// クリスタルの演出
	[HideInInspector]
	public GameObject stonePnl;
	/// <summary>
	/// Handles of the running buff coroutines, kept so a repeated buff can stop the old countdown
	/// before starting a new one.
	/// </summary>
	private Coroutine cBigWagon;
	private Coroutine cFastWagon;
	/// <summary>
	/// Seconds left on each buff, counted down per frame and read by setBonusTMP.
	/// </summary>
	private float bigTimeLeft = 0f;
	private float fastTimeLeft = 0f;
	/// <summary>
	/// The single pending random-event timer; setRandomEvent disposes it before arming a new one,
	/// so at most one event is pending.
	/// </summary>
	private IDisposable eventTimer;

	/// <summary>
	/// Carried cargo, with at most one entry per itemID; entries are removed when their quantity
	/// reaches zero.
	/// </summary>
	public List<ItemAttr> itemList = new List<ItemAttr> ();  // 持ち物一覧
	/// <summary>
	/// Highest unlocked item ID; unlockItem only ever raises it.
	/// </summary>
	[HideInInspector]
	public int unlockedItemID = 3;

	/// <summary>
	/// The getter adds the base limit, the buff bonus and the main wagon's extra stock, for example
	/// 30 + 0 + 10 = 40; the setter only replaces the base limit.
	/// </summary>
	public int MaxStock {  // 最大在庫数 レベルを足す
		get {
			return stockLimit + this.bonusStockNum + mainWagon.thisWA.getExStk();
		}
		set {
			stockLimit = value;
		}
	}

	/// <summary>
	/// ReactiveProperty subscriptions fire immediately with the current value, so each label and
	/// bar is filled once here and again on every change.
	/// </summary>
	private void Start(){
		moneyNum.Subscribe (x => {
			moneyTMP.SetText (x.ToString ("N0"));
		});

		idleMoneyNum.Subscribe (x => {
			updateIdleMoney();
		});

		idleMoneyBtn.OnClickAsObservable ().Subscribe (x => {
			collectIdleMoney();
		});

		helpBtn.OnClickAsObservable ().Subscribe (x => {
			showHelpPnl();
		});

		stoneNum.Subscribe (x => {
			updateStoneNum();
		});

		// Skips the initial emission, so the stock label updates only on later changes to
		// stockNum.
		stockNum.SkipLatestValueOnSubscribe ().Subscribe (x => {
			updateStockNum();
		});

		upgradeBtn.OnClickAsObservable ().Subscribe (x => {
			showWagonNotif(false);
			showUgPnl();
		});

		// A level change also resets the bar's maximum, because the experience needed grows with
		// the level.
		traderLv.Subscribe (x => {
			traderLvTMP.SetText (x.ToString ());
			expBar.maxValue = getNextExp();
		});

		expNum.Subscribe (x => {
			expBar.value = x;
		});

		// Every upgrade type is capped at level 255, which is the bound canUpgrade compares
		// against.
		for(int i = 0; i < maxUgLv.Length; i++){
			maxUgLv[i] = 255;
		}
	}

	/// <summary>
	/// Rebuilds wagonList with one WagonAttr per WagonData row, in row order, so a row's index
	/// becomes that wagon's UID.
	/// </summary>
	public void initWagonList(){
		this.wagonList.Clear ();
		for (int i = 0; i < Google2u.WagonData.Instance.Rows.Count; i++) {
			WagonDataRow wr = Google2u.WagonData.Instance.Rows [i];
			WagonAttr wa = new WagonAttr ();
			wa.setParams (wr);
			this.wagonList.Add (wa);
		}
	}
 
	/// <summary>
	/// Returns null and logs when the UID is outside wagonList.
	/// </summary>
	public WagonAttr getWagon(int wagonUID){
		if (wagonUID < 0 || this.wagonList.Count <= wagonUID) {   // 範囲内であるか
			Debug.Log ("wrong index:" + wagonUID);
			return null;
		}
		return this.wagonList [wagonUID];
	}
 
	/// <summary>
	/// Builds a fresh CrewAttr holding only the localized job name and sprite ID of the crew row;
	/// returns null when the ID is out of range.
	/// </summary>
	public CrewAttr getCrewJobName(int crewID){
		if (crewID < 0 || Google2u.CrewData.Instance.Rows.Count <= crewID) {   // 範囲内であるか
			Debug.Log ("wrong index:" + crewID);
			return null;
		}
		CrewAttr cr = new CrewAttr ();
		CrewDataRow cdr = Google2u.CrewData.Instance.Rows [crewID];
		cr.crewName = cdr._job [GameMgr.Instance.getLangIndex ()];
		cr.spriteID = cdr._spriteID;
		return cr;
	}

 
	public void setWagonPos(int townID){
		mainWagon.setPos (townID);
	}

	/// <summary>
	/// The move duration returned by the actor is reused as the window for the random event timer.
	/// </summary>
	public void moveMainWagonTo(int townID){   // 移動可能か確認してから呼ぶこと
		float duration = mainWagon.moveTo (townID);

		// 速度が速くなっていないとき、倍速の広告ボタンを出す
		if (!mainWagon.isFast.Value) {
			AdMgr.Instance.showAdBtn (AdType.Fast);
		}

		// イベント発生判定
		setRandomEvent (duration);
	}

	/// <summary>
	/// The event fires with probability eventRate; when no eventID is given, the weights 4.5, 4.5
	/// and 1.0 pick between robber, repair and interstitial. The delay is a random time between 1 s
	/// and the travel duration, or exactly 1 s for trips shorter than one second; for example, a 6
	/// s trip fires somewhere in 1 to 6 s.
	/// </summary>
	public void setRandomEvent(float duration, float eventRate = 0.5f, int eventID = -1){   // 0:盗賊、1:修理、2:インタースティシャル
		if (UnityEngine.Random.value > eventRate) {
			return;
		}
		if (eventID < 0) {
			eventID = GameMgr.Instance.tWeightedIndex (new float[]{ 4.5f, 4.5f, 1.0f });
		}
		float timing = duration < 1f ? 1f : UnityEngine.Random.Range (1f, duration);
			
		// Disposing the previous timer prevents two events from stopping the wagon on a single
		// trip.
		if (eventTimer != null) {
			eventTimer.Dispose ();
		}
		eventTimer = Observable
			.Timer (TimeSpan.FromSeconds (timing))
			.Subscribe (_ => {
				// When the timer fires, the event only happens if the wagon is still moving and
				// neither the ad panel nor the result panel is open; otherwise it is dropped.
				if(mainWagon.isMoving.Value && !adPnl.gameObject.activeInHierarchy && !resultPnl.gameObject.activeInHierarchy){
					stopWagon ();
					switch (eventID){
						case 0:
							showRobberPnl ();
							break;
						case 1:
							showRepairPnl ();
							break;
						case 2:
							showInterstitialAd ();
							break;
						default:
							break;
					}
				}else{
					// ストップ中のところに止まったらキャンセル
				}
			});
	}

	/// <summary>
	/// Only the player's wagon updates the current town and offers the big-wagon ad; reports from
	/// auto-travelling wagons are ignored.
	/// </summary>
	public void moveDone(int wagonID, int townID){  // 各 wagonactorctrl から報告が上がってくる
		if (wagonID == this.crntWagonID) {
			TownMgr.Instance.setCrntTown (townID);

			// 獣車が大きくないとき、大きくする
			if (!mainWagon.isBig.Value) {
				AdMgr.Instance.showAdBtn (AdType.Big);
			}
		}else{
			// not my wagon
		}
	}

	public void showBigWagonEventPnl(){  // AdMgrから呼ぶ
		adPnl.setPnl(AdType.Big);
	}

	public void showFastWagonEventPnl(){  // AdMgrから呼ぶ
		adPnl.setPnl(AdType.Fast);
	}

	/// <summary>
	/// Passes a severity index chosen with weights 50, 30, 15 and 5 to the panel.
	/// </summary>
	public void showRobberPnl(){  // たまにランダムで
		// 盗賊イベントpanel 現在所持金1～2%失う
		robberPnl.setPnl (GameMgr.Instance.tWeightedIndex(new float[] {50f, 30f, 15f, 5f}));
	}

	public void showRepairPnl(){  // たまにランダムで
		// 修理イベントpanel この町にいる時に壊れても、次の町に移動しながら修理。修理にかかる時間分、町に滞在。(荷台減ったらロビー表示は不可)
		repairPnl.setPnl (this.crntWagonID, GameMgr.Instance.tWeightedIndex(new float[] {50f, 30f, 15f, 5f}));
	}

	public void showInterstitialAd(){  // たまにランダムで
		// インタースティシャル広告イベントpanel
		AdMgr.Instance.showInterstitial();
	}

	public void showInterstitialPnl(bool success){  // AdMgrから呼ぶ
		// inter広告をキャンセルした場合は報酬なし
		interstitialPnl.setPnl (success);
	}

	public void showResultPnl(string str){  // リザルト画面表示
		resultPnl.setPnl (str);
	}

	public void showMsgPnl(string str){  // いろんなメッセージ
		msgPnl.setPnl (str);
	}

	public void showIAPPnl(){  // IAP
		IAPPnl.setPnl();
	}

	public void showHelpPnl(){  // HowToPlay
		bool isJa = GameMgr.Instance.crntLang == LangType.ja;
		jaHelpPnl.SetActive(isJa);
		enHelpPnl.SetActive(!isJa);
		helpPnl.SetActive (true);
	}

// 獣車の話
	public void setMainWagon(int wagonID){  // 3匹目獲得後に獣車変更
		if (!checkWagonUnlocked(wagonID)) {
			return;
		}

		// 次に行く町を先に決めておく
		int nextTown = UnityEngine.Random.Range (0, TownMgr.Instance.unlockedTownID);
		if (mainWagon.thisWA.crntTown <= nextTown) {
			nextTown++;
		}

		bool isBigTemp = this.mainWagon.isBig.Value;
		bool isFastTemp = this.mainWagon.isFast.Value;
		this.mainWagon.setPos (nextTown);  // 古いやつ
		this.mainWagon.setAuto(true);  // 自動移動開始
		this.crntWagonID = wagonID;
		// nextTown is reused here to remember the current town ID so it can be written back after
		// the actor swap.
		nextTown = TownMgr.Instance.crntTownID;
		this.mainWagon = allWagonActors.Find (x => x.thisWA.wagonUID == wagonID);   // 新しいやつ
		this.mainWagon.stopAutoTravel ();
		this.mainWagon.setPos (TownMgr.Instance.crntTownID);
		this.mainWagon.transform.SetAsLastSibling ();  // 常に上に
		this.mainWagon.isBig.Value = isBigTemp;
		this.mainWagon.isFast.Value = isFastTemp;
		
		// Refreshes the capacity label because MaxStock depends on the new main wagon's extra
		// stock.
		updateStockNum();
		TownMgr.Instance.crntTownID = nextTown;   // 破壊によって、crntTown変数が小さくされるのでここでもどしちゃう
	}

	public void stopWagon(){  // 市場到着時
		mainWagon.stopMoving();
	}

	/// <summary>
	/// Sets the bonus so that MaxStock doubles the base capacity. Example: with limit 30, extra 10
	/// and bonus 0, the bonus becomes 40 and MaxStock becomes 80. Calling it again while the buff
	/// is active gives 80 - 40 = 40, so the bonus stays the same and only the timer restarts.
	/// </summary>
	public void doBigWagon(){  // クリスタル消費した大バフ
		this.bonusStockNum = MaxStock - this.bonusStockNum;
		updateStockNum ();
		this.mainWagon.isBig.Value = true;
		if (cBigWagon != null) {
			StopCoroutine (cBigWagon);
		}
		cBigWagon = StartCoroutine (bigWagonAsync (bigWagonDuration));
	}

	/// <summary>
	/// Resumes movement immediately so the speed buff applies even if the wagon was stopped.
	/// </summary>
	public void doFastWagon(){  // クリスタル消費した速バフ
		mainWagon.isFast.Value = true;
		mainWagon.resumeMoving ();
		if (cFastWagon != null) {
			StopCoroutine (cFastWagon);
		}
		cFastWagon = StartCoroutine (fastWagonAsync (fastWagonDuration));
	}

	/// <summary>
	/// Counts down once per frame and refreshes the bonus label; when time runs out it clears the
	/// label line, removes the bonus capacity and drops the big flag.
	/// </summary>
	public IEnumerator bigWagonAsync(float time) {  // バフの管理
		bigTimeLeft = time;
		while (bigTimeLeft > 0f) {
			bigTimeLeft -= Time.deltaTime;
			if (bigTimeLeft > 0f) {
				setBonusTMP ();
			}
			yield return null;
		}
		bigTimeLeft = 0f;
		setBonusTMP ();
		this.bonusStockNum = 0;
		updateStockNum ();
		this.mainWagon.isBig.Value = false; 
	}

	/// <summary>
	/// Same per-frame countdown as bigWagonAsync, but it only clears the fast flag at the end.
	/// </summary>
	public IEnumerator fastWagonAsync(float time) {
		fastTimeLeft = time;
		while (fastTimeLeft > 0f) {
			fastTimeLeft -= Time.deltaTime;
			if (fastTimeLeft > 0f) {
				setBonusTMP ();
			}
			yield return null;
		}
		fastTimeLeft = 0f;
		setBonusTMP ();
		this.mainWagon.isFast.Value = false; 
	}

	/// <summary>
	/// Builds one line per active buff, with the remaining seconds rounded up, so 0.2 s still shows
	/// as 1 s; an empty string hides the label.
	/// </summary>
	public void setBonusTMP(){
		string tempStr = string.Empty;
		if (bigTimeLeft > 0f) {
			tempStr += "Cap x2 <size=140%>" + GameMgr.Instance.tSecToStr (Mathf.CeilToInt (bigTimeLeft)) + "</size>\n";
		}
		if (fastTimeLeft > 0f) {
			tempStr += "Speed up <size=140%>" + GameMgr.Instance.tSecToStr (Mathf.CeilToInt (fastTimeLeft)) + "</size>\n";
		}
		bonusTMP.SetText (tempStr);
	}

	/// <summary>
	/// Resuming after an event re-arms the random event timer at only a 5% chance, using the
	/// remaining travel duration.
	/// </summary>
	public void resumeWagon(){
		float duration = mainWagon.resumeMoving ();  // イベントで止まってからの再開
		setRandomEvent (duration, 0.05f);
	}

	/// <summary>
	/// Defence and repair are the upgrade base plus the main wagon's own extras, so they change
	/// when the main wagon is swapped.
	/// </summary>
	public int getMainWagonDef(){
		return baseDef + mainWagon.thisWA.getExDef();
	}

	public int getMainWagonRepair(){
		return baseRpr + mainWagon.thisWA.getExRpr();
	}

	public int getMainWagonHp(){
		return mainWagon.thisWA.getHp();
	}

// 通貨の話
	public void consumeMoney(int num){
		moneyNum.Value -= num;
	}
	public void addMoney(int num){
		moneyNum.Value += num;
	}
	public bool checkMoney(int num){
		return num <= moneyNum.Value;
	}

	public void consumeStone(int num){
		stoneNum.Value -= num;
	}
	/// <summary>
	/// Gaining crystals triggers a save; spending them does not.
	/// </summary>
	public void addStone(int num){
		stoneNum.Value += num;
		SaveMgr.Instance.safeSave ();
	}
	public bool checkStone(int num){
		return num <= stoneNum.Value;
	}

	/// <summary>
	/// Clamps to getIdleMoneyLimit and starts the full indicator once the limit is reached.
	/// Example: at level 1 the limit is 100, so adding 30 to 90 leaves 100.
	/// </summary>
	public void addIdleMoney(int num){
		idleMoneyNum.Value += num;
		if (idleMoneyNum.Value >= getIdleMoneyLimit ()) {   // 限界に達していたら溜まらないよ
			IdleMoneyIsFull (true);
			idleMoneyNum.Value = getIdleMoneyLimit ();
		}
	}

	/// <summary>
	/// The early return keeps a second looping tween from stacking on the arrow; hiding it resets
	/// the position and kills the infinite yoyo tween.
	/// </summary>
	public void IdleMoneyIsFull(bool isFull){
		float movePosY = 10f;
		if (isFull) {
			if (idleMoneyArrowImg.gameObject.activeInHierarchy) {  // もし矢印が既に出てたら、何もしない
				return;
			}
			idleMoneyArrowImg.transform.localPosition = Vector3.zero;
			idleMoneyArrowImg.gameObject.SetActive (true);
			idleMoneyArrowImg.transform.DOLocalMoveY (movePosY, 0.4f)
				.SetEase (Ease.InCubic)
				.SetLoops (-1, LoopType.Yoyo);
		}else{
			idleMoneyArrowImg.transform.localPosition = Vector3.zero;
			idleMoneyArrowImg.gameObject.SetActive (false);
			idleMoneyArrowImg.transform.DOKill ();
		}
	}

	/// <summary>
	/// Moves all pending idle earnings into money, resets them and hides the full arrow.
	/// </summary>
	public void collectIdleMoney(){
		addMoney (idleMoneyNum.Value);
		AudioMgr.Instance.requestSfx(SfxType.Reward);
		idleMoneyNum.Value = 0;
		IdleMoneyIsFull (false);
	}


	public void updateIdleMoney(){
		idleMoneyTMP.SetText (idleMoneyNum.Value.ToString ("N0") + "<size=80%> / " + getIdleMoneyLimit ());
	}

	public void updateStoneNum(){
		stoneTMP.SetText (stoneNum.Value.ToString ("N0"));
	}

	public void updateStockNum(){
		stockTMP.SetText (stockNum.Value.ToString ("N0") + "<size=80%> / " + this.MaxStock);
	}

	/// <summary>
	/// Buys as many as money allows, then as many as free space allows, and charges only for what
	/// was really added. Example: money 1,050 at price 100 allows 10, so a request for 15 becomes
	/// 10, and with 6 free slots 6 are bought for 600.
	/// </summary>
	public int buyItem(int itemID, int qty){  // 自動移動中には使わない 実際に、追加された個数を返す
		int unitPrice = TownMgr.Instance.getCrntTownItemPrice (itemID);
		int moneyAble = (int)(moneyNum.Value / unitPrice);
		if (moneyAble == 0) {
			return 0;
		}
		if (qty > moneyAble) {
			qty = moneyAble;
		}
		int realQty = addItemQty (itemID, qty, unitPrice);

		consumeMoney (realQty * unitPrice);
		return realQty;
	}

	/// <summary>
	/// Without force the quantity is capped to free space and returns 0 when the hold is full; with
	/// force the full quantity is added even past MaxStock.
	/// </summary>
	public int addItemQty(int itemID, int qty, int unitPrice, bool force = false){  // 実際に追加された個数を返す
		int realQty = 0;
		if (itemID < 0 || GameMgr.maxItemTypeNum <= itemID) {   // 範囲内であるか
			Debug.Log ("wrong itemID:" + itemID);
			return realQty;
		}
		// Recounts the stock first, so free space is measured against the real itemList total
		// rather than a stale stockNum.
		int stockAfter = updateStockTotal ();
		int freeQty = MaxStock - stockAfter;
		if (freeQty <= 0 && !force) {
			return 0;
		}
		else if (force) {
			realQty = qty;
		} else {
			realQty = qty > freeQty ? freeQty : qty;
		}

		ItemAttr ia = itemList.Find (x => x.itemID == itemID);
		if (ia == null) {   // 新しいアイテムの場合、リストに追加
			ia = new ItemAttr ();
			itemList.Add (ia);
			ia.itemID = itemID;
		}
		ia.addQty (realQty, unitPrice);
		// Recounts the stock so stockNum reflects the newly added quantity.
		updateStockTotal ();

		return realQty;
	}

	/// <summary>
	/// The first sale of an item in a town unlocks it there and is forced to exactly one unit,
	/// whatever qty was asked, with a message announcing it.
	/// </summary>
	public void sellItem(int itemID, int qty){  // 自動移動中には使わない
		int unitPrice = TownMgr.Instance.getCrntTownItemPrice (itemID);
		int realQty = 0;
		if (!TownMgr.Instance.checkCrntTownItemFlag (itemID)) {  // 初めて扱う商品なら、必ず１個売れる
			TownMgr.Instance.unlockCrntTownItem (itemID);
			qty = 1;
			realQty = reduceItemQty(itemID, qty, unitPrice);
			showMsgPnl (string.Format (DBMgr.Instance.getStr ("startSelling"), TownMgr.Instance.getCrntTownName(), DBMgr.Instance.getItemStr(itemID)));
		} else {
			realQty = reduceItemQty (itemID, qty, unitPrice);
		}
		addMoney (realQty * unitPrice);
	}

	/// <summary>
	/// Removes at most the held quantity. When an entry reaches zero, the negated itemCost left in
	/// it is treated as profit, and only a positive profit is granted as experience before the
	/// entry is removed.
	/// </summary>
	public int reduceItemQty(int itemID, int qty, int unitPrice){  // 実際に減った個数を返す

		int realQty = 0;

		if (itemID < 0 || GameMgr.maxItemTypeNum <= itemID) {   // 範囲内であるか
			Debug.Log ("wrong itemID:" + itemID);
			return realQty;
		}
		ItemAttr ia = itemList.Find (x => x.itemID == itemID);
		if (ia == null) {   // 該当する品目がなければ、何もしない
			return realQty;
		}

		if (qty > ia.itemQty) {
			realQty = ia.itemQty;
		} else {
			realQty = qty;
		}

		ia.reduceQty (realQty, unitPrice);
		if (ia.itemQty == 0) {
			int profit = -ia.itemCost;
			if (profit > 0) {
				this.addExp (profit);   // 利益は経験値
				showMsgPnl ("You get a profit +" + profit);
			}
			itemList.Remove (ia);  // 在庫0なら、持ち物から削除
		}
		updateStockTotal();
		return realQty;
	}

	/// <summary>
	/// Recomputes the total from itemList and pushes it to stockNum, which refreshes the stock
	/// label through its subscription.
	/// </summary>
	public int updateStockTotal(){
		int sum = 0;
		for (int i = 0; i < itemList.Count; i++) {
			sum += itemList [i].itemQty;
		}
		stockNum.Value = sum;
		return sum;
	}

	/// <summary>
	/// Experience is clamped at the amount needed for the next level, so it never overflows into
	/// later levels; the level itself only rises through lvupTrader.
	/// </summary>
	public void addExp(int num){   // 商会Lvを上げる
		expNum.Value += num;
		if (checkExp ()) {  // レベルアップ可能なら
			expIsFull (true);
			expNum.Value = getNextExp ();  // 次の必要量で止めておく
		}
	}

	public void expIsFull(bool isFull){
		float movePosY = 10f;
		if (isFull) {
			if (expArrowImg.gameObject.activeInHierarchy) {  // もし矢印が既に出てたら、何もしない
				return;
			}
			expArrowImg.transform.localPosition = Vector3.zero;
			expArrowImg.gameObject.SetActive (true);
			expArrowImg.transform.DOLocalMoveY (movePosY, 0.4f)
				.SetEase (Ease.InCubic)
				.SetLoops (-1, LoopType.Yoyo);
		}else{
			expArrowImg.transform.localPosition = Vector3.zero;
			expArrowImg.gameObject.SetActive (false);
			expArrowImg.transform.DOKill ();
		}
	}

	/// <summary>
	/// True when the stored experience reaches the amount required at the current level.
	/// </summary>
	public bool checkExp(){
		return expNum.Value >= getNextExp ();
	}

	/// <summary>
	/// Requires money for getNextLvupCost. At level 999 nothing is spent and a message is shown,
	/// yet it still returns true and hides the arrow; below 999 it raises one level, resets
	/// experience, charges the cost and runs the unlocks.
	/// </summary>
	public bool lvupTrader(){  // 実際にレベルアップしたら true
		// お金が足りたら、レベル上げる。レベルアップしてる分の各イベント保証
		int nextCost = getNextLvupCost ();
		if (moneyNum.Value >= nextCost) {
			int beforeLv = this.traderLv.Value;
			if (this.traderLv.Value < 999) {
				this.traderLv.Value++;
				expNum.Value = 0;
				consumeMoney (nextCost);
				checkUnlock (beforeLv, this.traderLv.Value);
			} else {
				WagonMgr.Instance.showMsgPnl ("Trader Lv is max.");
			}
			updateIdleMoney ();
		} else {
			return false;
		}
		expIsFull (false);
		return true;
	}
		// LvUPしたときに伝える関連
	public bool checkWagonUnlocked(int wagonID){
		return wagonID <= this.unlockedWagonID;
	}

	/// <summary>
	/// Wagon 1 unlocks at level 3 and each later wagon two levels later up to wagon 11 at 23, then
	/// one level apart up to wagon 15 at 27; -1 means there is no such wagon.
	/// </summary>
	public int getWagonUnlockLv(int wagonID){
		int requiredLv = -1;
		switch (wagonID) {
		case 1:
			requiredLv = 3;
			break;
		case 2:
			requiredLv = 5;
			break;
		case 3:
			requiredLv = 7;
			break;
		case 4:
			requiredLv = 9;
			break;
		case 5:
			requiredLv = 11;
			break;
		case 6:
			requiredLv = 13;
			break;
		case 7:
			requiredLv = 15;
			break;
		case 8:
			requiredLv = 17;
			break;
		case 9:
			requiredLv = 19;
			break;
		case 10:
			requiredLv = 21;
			break;
		case 11:
			requiredLv = 23;
			break;
		case 12:
			requiredLv = 24;
			break;
		case 13:
			requiredLv = 25;
			break;
		case 14:
			requiredLv = 26;
			break;
		case 15:
			requiredLv = 27;
			break;
		default:
			break;
		}
		return requiredLv;
	}

	/// <summary>
	/// Crew jobs 5 to 15 unlock at even levels 2 to 22; IDs up to 4 are available from the start,
	/// and -1 means there is no such crew.
	/// </summary>
	public int getCrewUnlockLv(int crewID){
		int requiredLv = -1;
		switch (crewID) {
		case 5:
			requiredLv = 2;
			break;
		case 6:
			requiredLv = 4;
			break;
		case 7:
			requiredLv = 6;
			break;
		case 8:
			requiredLv = 8;
			break;
		case 9:
			requiredLv = 10;
			break;
		case 10:
			requiredLv = 12;
			break;
		case 11:
			requiredLv = 14;
			break;
		case 12:
			requiredLv = 16;
			break;
		case 13:
			requiredLv = 18;
			break;
		case 14:
			requiredLv = 20;
			break;
		case 15:
			requiredLv = 22;
			break;
		default:
			break;
		}
		return requiredLv;
	}

	/// <summary>
	/// Runs unlockFeature for each level gained and grants 2 crystals once per call.
	/// </summary>
	private void checkUnlock(int before, int after){
		for (int lv = before + 1; lv <= after; lv++) {
			unlockFeature (lv);
		}
		addStone (2);

	}

	/// <summary>
	/// For level L, town and item L + 2 are unlocked, for example level 4 unlocks ID 6, provided
	/// the ID is below maxItemTypeNum. Only the next wagon and next crew IDs are tested, so each
	/// level adds at most one of each, and the combined text is shown in one panel.
	/// </summary>
	public void unlockFeature(int traderLv){
		string tempStr = string.Empty;
		int unlockID = traderLv + 2;   // 3商会Lvがタウン1つ解放とアイテム1つ進化
		if (unlockID < GameMgr.maxItemTypeNum) {
			tempStr += unlockItemAndTown (unlockID);
		}

		// 獣車
		int tempWagonUnlockLv = getWagonUnlockLv (unlockedWagonID + 1);
		Debug.Log ("tempWagonUnlockLv:" + tempWagonUnlockLv);
		if (tempWagonUnlockLv < 0) {
			// もう獣車はない
		} else if (tempWagonUnlockLv > traderLv) {
			// まだ解放条件に足りない
		} else {
			tempStr += unlockWagon (unlockedWagonID + 1);
			showWagonNotif ();
		}

		// 乗組員
		int tempCrewUnlockLv = getCrewUnlockLv (unlockedCrewID + 1);
		Debug.Log ("tempCrewUnlockLv:" + tempCrewUnlockLv);
		if (tempCrewUnlockLv < 0) {
			// もう乗組員はない
		} else if (tempCrewUnlockLv > traderLv) {
			// まだ解放条件に足りない
		} else {
			tempStr += unlockCrew (unlockedCrewID + 1);
		}
		// The crystal line matches the 2 crystals added by checkUnlock.
		tempStr += "<size=60%><#8E4387>Get crystal</color></size>\n<sprite=1> x 2\n";

		// Level 27 is the last level in the wagon table; later levels get a message that nothing
		// more unlocks.
		if (traderLv == 27) {  // 最後の解放日
			tempStr += "\n<size=80%><#ff8080>" + DBMgr.Instance.getStr ("allUnlocked");
		} else if (27 < traderLv) {
			tempStr += "\n<size=80%><#8E4387>" + DBMgr.Instance.getStr ("noMoreUnlock");
		}

		unlockedPnl.setPnl (tempStr);
	}

	/// <summary>
	/// Returns the sprite ID of the item row either way, for use in the unlock message.
	/// </summary>
	public int unlockItem(int unlockID){
		if (unlockID <= unlockedItemID) {
			// そのアイテムは解放されてます
		} else {  // 現状最新のアイテムには統合していく
			unlockedItemID = unlockID;
		}
		return Google2u.ItemData.Instance.Rows [unlockID]._spriteID;
	}

	private string unlockItemAndTown(int id){
		string tempStr = string.Empty;
		TownAttr ta = TownMgr.Instance.unlockTown(id);
		tempStr += "<size=60%><#8E4387>New town & item</color></size>\n" + "<sprite=" + ta.spriteID + ">" + ta.townName;
		int itemSpriteID = unlockItem (id);
		tempStr += "\n" + "<sprite=" + itemSpriteID + ">" + DBMgr.Instance.getItemName(id) + "\n";
		return tempStr;
	}

	/// <summary>
	/// A new wagon is spawned at a random town from 0 to unlockedTownID inclusive and set to auto
	/// travel; wagons with positive height are drawn above their siblings, and others below.
	/// </summary>
	private string unlockWagon(int unlockID){
		Debug.Log("unlockWagon:" + unlockID);
		if (GameMgr.maxWagonNum < unlockID) {
			return string.Empty;
		}
		string tempStr = string.Empty;
		if (unlockID <= unlockedWagonID) {
			// そのワゴンは解放されてます
			Debug.Log ("already unlocked Wagon:" + unlockID);
		} else {
			Debug.Log ("new Wagon:" + unlockID);
			unlockedWagonID = unlockID;
			WagonAttr wa = getWagon (unlockID);
			if (wa != null) {
				tempStr += "<size=60%><#8E4387>New wagon</color></size>\n" + "<sprite=" + wa.spriteID + ">" + wa.wagonName + "\n";
			}

			// 新しく生成する
			WagonActorCtrl wac = EntityMgr.Instance.createWagon (wa, Vector2.zero);
			allWagonActors.Add (wac);
			wac.setPos (UnityEngine.Random.Range(0, TownMgr.Instance.unlockedTownID + 1));  //　潜在町数までランダム
			wac.setAuto (true);  // 自動移動開始
			if (wa.wagonHeight > 0f) {
				wac.transform.SetAsLastSibling ();  // 常に上に
			} else {
				wac.transform.SetAsFirstSibling ();  // 常に下に
			}
		}
		return tempStr;
	}

	/// <summary>
	/// Raises unlockedCrewID and returns the message line; IDs above maxCrewJobNum give an empty
	/// string.
	/// </summary>
	private string unlockCrew(int unlockID){
		Debug.Log("unlockCrew:" + unlockID);
		if (GameMgr.maxCrewJobNum < unlockID) {
			return string.Empty;
		}
		string tempStr = string.Empty;
		if (unlockID <= unlockedCrewID) {
			// その乗組員は解放されてます
			Debug.Log ("already unlocked crew:" + unlockID);
		} else {
			Debug.Log ("new crew:" + unlockID);
			unlockedCrewID = unlockID;
			CrewAttr cr = getCrewJobName (unlockID);
			tempStr += "<size=60%><#8E4387>New Crew</color></size>\n" + "<sprite=" + cr.spriteID + ">" + cr.crewName + "\n";
		}
		return tempStr;
	}

	/// <summary>
	/// Triangular growth of 500·L·(L+1), with the level capped at 99: level 1 needs 1,000, level 3
	/// needs 6,000, and level 99 and above need 4,950,000.
	/// </summary>
	public int getNextExp(){  // 次に必要な経験値
		int tempLv = this.traderLv.Value;
		if (tempLv > 99) {
			tempLv = 99;
		}
		int amount = Mathf.CeilToInt (0.5f * tempLv * (tempLv + 1) * 1000);
		return amount;
	}

	/// <summary>
	/// The cost is the experience requirement times a level-banded rate: 1 up to level 5, 3 up to
	/// 10, 5 up to 15, 7 rising by 2 per level from 16 to 22, 38 rising by 2 from 23 to 26, then
	/// 46. Example: level 20 needs 210,000 times 15, which is 3,150,000.
	/// </summary>
	public int getNextLvupCost(){  // 次のレベルアップに必要なお金
		int amount = getNextExp ();
		int tempLv = this.traderLv.Value;
		if (tempLv > 99) {
			tempLv = 99;
		}
		float rate = 0f;
		if (tempLv <= 5) {   // 6 ～
			rate = 1f;
		} else if (tempLv <= 10) {   // 11 ～
			rate = 3f;
		} else if (tempLv <= 15) {   // 16 ～
			rate = 5f;
		} else if (tempLv <= 22) {   // 23 ～
			rate = 7f + ((tempLv - 16) * 2);
		} else if (tempLv <= 26) {   // 24 / 25 / 26 / 27
			rate = 38f + ((tempLv - 23) * 2);
		} else {   // 28 ～
			rate = 46f;
		}
		amount = Mathf.CeilToInt(amount * rate);
		return amount;
	}

	/// <summary>
	/// Idle earnings cap at 10% of the next experience requirement, for example 100 at level 1.
	/// </summary>
	public int getIdleMoneyLimit(){
		int amount = Mathf.CeilToInt(getNextExp() * 0.1f);
		return amount;
	}
	/// <summary>
	/// A reward box is worth 5% of the next experience requirement, for example 50 at level 1; gold
	/// boxes get three times this.
	/// </summary>
	public int getBoxReward(){
		int amount = Mathf.CeilToInt(getNextExp() * (1f / 20f));
		return amount;
	}

	public void showUgPnl(){  // upgradePanelを呼び出す
		AudioMgr.Instance.requestSfx (SfxType.Ui);
		upgradePnl.setPnl (this.crntWagonID);
	}

	/// <summary>
	/// Does nothing if the badge is already in the requested state.
	/// </summary>
	public void showWagonNotif(bool isActive = true){  // NEWは同じ
		if (notifImg.activeInHierarchy == isActive) {
			return;
		}
		notifImg.SetActive (isActive);
	}

// Upgradeの話
	public int[] crntUgLv = new int[GameMgr.maxUgType];  // 保存対象
	private int[] maxUgLv = new int[GameMgr.maxUgType];
	[HideInInspector]
	public int baseDef = 1;
	[HideInInspector]
	public int baseRpr = 1;

	/// <summary>
	/// Checks the level cap first, then the crystal cost, and shows the matching message on
	/// failure; on success it charges crystals, raises the level, reapplies the stats and refreshes
	/// the panel.
	/// </summary>
	public bool doUpgrade(int ugID){
		if (!canUpgrade (ugID)) {
			WagonMgr.Instance.showMsgPnl (DBMgr.Instance.getStr ("upgradeLimit"));
			return false;
		}

		if (!checkCost (ugID)) {
			WagonMgr.Instance.showMsgPnl (DBMgr.Instance.getStr ("noCrystal"));
			return false;
		}
		consumeStone (getUpgradeCost (ugID));
		crntUgLv [ugID]++;

		// 実際に機能に変更を反映させる
		reflectUpgrade ();
		updateUgPnl ();

		return true;
	}

	/// <summary>
	/// Derives the stats from upgrade levels: capacity is 30 plus 20 per stockUp level, so level 2
	/// gives 70, and defence and repair are 1 plus their levels.
	/// </summary>
	private void reflectUpgrade(){
		this.MaxStock = 30 + (crntUgLv [(int)GameMgr.WagonActionType.stockUp] * 20);
		this.updateStockNum ();

		this.baseDef = 1 + crntUgLv [(int)GameMgr.WagonActionType.defUp];
		this.baseRpr = 1 + crntUgLv [(int)GameMgr.WagonActionType.rprUp];
	}

	public void updateUgPnl(){
		upgradePnl.updatePnl ();
	}

	public bool canUpgrade(int ugID){
		if (ugID < 0 || GameMgr.maxUgType <= ugID) {   // 範囲内であるか
			Debug.Log ("wrong index:" + ugID);
			return false;
		}
		return crntUgLv[ugID] < maxUgLv[ugID];
	}

	public bool checkCost(int ugID){
		return stoneNum.Value >= getUpgradeCost(ugID);
	}

	/// <summary>
	/// Costs level + 1 crystals, for example 1 for the first upgrade and 5 at level 4.
	/// </summary>
	public int getUpgradeCost(int ugID){
		int requiredAmount = crntUgLv [ugID] + 1;
		return requiredAmount;
	}
	public string getUpgradeCostStr(int ugID){   // 文字列を返す
		return "<sprite=1>" + getUpgradeCost (ugID);
	}

// 乗組員・杖の話
	public int baseCrewCap = 1;   // 乗組員数の最低数

		// バフカードの話
	[Range(0f, 1f)]
	public float chanceRate = 0.1f;  // その町で入手できる確率
	[Range(0f, 1f)]
	public float dropRate = 0.05f;  // 道中で入手できる確率

	public List<WagonAttr> wagonList = new List<WagonAttr>();  // ワゴン一覧
	public int unlockedCrewID = 4;  // 乗組員解禁数
	private float bigWagonDuration = 300f;
	private float fastWagonDuration = 180f;

	public List<CrewAttr> newCrewList = new List<CrewAttr>();  // 雇用予定の乗組員一覧
	public List<StickAttr> newStickList = new List<StickAttr>();  // 所有予定の杖一覧

	/// <summary>
	/// Shifts world coordinates by 512 to get texture pixels, so (0, 0) samples pixel (512, 512); a
	/// blue channel above 0.5 counts as ground.
	/// </summary>
	public bool checkGround(Vector2 pos){   // ワゴンが海を通過していないか
		bool isGround = false;
		int x = (int)pos.x + 512;
		int y = (int)pos.y + 512;
		if (groundTexture.GetPixel (x, y).b > 0.5f) {
			isGround = true;
		} else {
			isGround = false;
		}
		return isGround;
	}

	public void showLvupPnl(){
		if (this.checkExp()) {
			lvUpPnl.setPnl (this.traderLv.Value + 1, this.getNextLvupCost ());
		} else {
			this.showMsgPnl (DBMgr.Instance.getStr ("needExp") + "\n" + this.expNum.Value + "/" + this.getNextExp());
		}
	}

	/// <summary>
	/// A negative index opens the panel for the wagon without a selected crew member.
	/// </summary>
	public void showCrewPnl(int wagonID, int crewIndex){
		if (crewIndex < 0) {   // 選択された獣車の最初の一台
			crewPnl.setPnl (wagonID);
		} else {
			crewPnl.setPnl (wagonID, wagonList [wagonID].crewList [crewIndex]);
		}
	}

	public List<CrewAttr> referCrewList(){
		// 求人証uiに表示する用
		return newCrewList;
	}

	/// <summary>
	/// Replaces the candidates with 5 random crew rows drawn only from IDs 0 to unlockedCrewID,
	/// limited by the row count, each given a rarity up to maxRarity.
	/// </summary>
	public void reloadCrewList(int maxRarity = 4){
		newCrewList.Clear ();
		for (int i = 0; i < 5; i++) {
			CrewAttr newCrew = new CrewAttr ();
			int maxIndex = Mathf.Min (Google2u.CrewData.Instance.Rows.Count, this.unlockedCrewID + 1);
			CrewDataRow cdr = Google2u.CrewData.Instance.Rows [UnityEngine.Random.Range (0, maxIndex)];
			newCrew.setCrew (cdr);
			newCrew.addRarity (maxRarity);
			newCrewList.Add (newCrew);
		}
	}

	/// <summary>
	/// A crew member found on the wagon goes back into the candidate pool; the panel is refreshed
	/// either way.
	/// </summary>
	public void removeCrewFromWagon(int wagonID, CrewAttr ca){  // CrewSelPnl
		if (ca == null) {  // 選択された獣車に乗組員がいない状況もある
			return;
		}
		if (wagonList [wagonID].crewList.Contains (ca)) {
			wagonList [wagonID].removeCrew (ca);
			newCrewList.Add (ca);
		}
		crewPnl.setPnl (wagonID);  // 数えなおす
	}

	/// <summary>
	/// Does nothing when the wagon is at crew capacity. The panel is shown with the candidate
	/// before it is removed, because removal shifts the list indices.
	/// </summary>
	public void setCrewToWagon(int wagonID, int crewIndex){  // CrewSelPnl
		if (wagonList [wagonID].crewList.Count >= wagonList [wagonID].crewCap) {  // 乗組員が満員の場合
			return;  
		}
		wagonList [wagonID].setCrew (newCrewList[crewIndex]);
		crewPnl.setPnl (wagonID, newCrewList[crewIndex]);
		newCrewList.Remove (newCrewList[crewIndex]);
		updateStockNum ();
	}

	public void removeCrewFromList(int crewIndex){  // SelCrewPnl
		if (crewIndex < 0 || newCrewList.Count <= crewIndex) {   // 範囲内であるか
			Debug.Log ("wrong index:" + crewIndex);
			return;
		}
		this.newCrewList.Remove (newCrewList[crewIndex]);
	}

	public void showStickPnl(int wagonID, int stickIndex){
		if (stickIndex < 0) {   // 選択された獣車の一台目
			stickPnl.setPnl (wagonID);
		} else {
			stickPnl.setPnl (wagonID, wagonList [wagonID].stickList [stickIndex]);
		}
	}

	public List<StickAttr> referStickList(){  // stickSelPnlに渡す用
		return newStickList;
	}

	/// <summary>
	/// Replaces the candidates with 4 random stick rows from the whole table, each given a rarity
	/// up to maxRarity.
	/// </summary>
	public void reloadStickList(int maxRarity = 4){
		newStickList.Clear ();
		for (int i = 0; i < 4; i++) {
			StickAttr newStick = new StickAttr ();
			Google2u.StickDataRow sdr = Google2u.StickData.Instance.Rows[UnityEngine.Random.Range(0, Google2u.StickData.Instance.Rows.Count)];
			newStick.setStick (sdr);
			newStick.addRarity (maxRarity);
			newStickList.Add (newStick);
		}
	}

	public void removeStickFromWagon(int wagonID, StickAttr sa){  // StickSelPnl
		if (sa == null) {  // 選択された獣車に杖がいない状況もある
			return;
		}
		if (wagonList [wagonID].stickList.Contains (sa)) {
			wagonList [wagonID].removeStick (sa);
			newStickList.Add (sa);
		}
		stickPnl.setPnl (wagonID);  // 数えなおす
	}

	/// <summary>
	/// Same order as setCrewToWagon: capacity check, assign, show, then remove from the candidates.
	/// </summary>
	public void setStickToWagon(int wagonID, int stickIndex){  // StickSelPnl
		if (wagonList [wagonID].stickList.Count >= wagonList [wagonID].stickCap) {  // 杖が満杯の場合
			return;  
		}
		wagonList [wagonID].setStick (newStickList[stickIndex]);
		stickPnl.setPnl (wagonID, newStickList[stickIndex]);
		newStickList.Remove (newStickList[stickIndex]);
		updateStockNum ();
	}

	public void removeStickFromList(int index){  // SelStickPnl
		if (index < 0 || newStickList.Count <= index) {   // 範囲内であるか
			Debug.Log ("wrong index:" + index);
			return;
		}
		this.newStickList.Remove (newStickList[index]);
	}

	/// <summary>
	/// Spawns num reward boxes at random positions within about ±350 on each axis, plus one gold
	/// box with probability goldRate, and returns a summary line.
	/// </summary>
	public string createFlyingBox(int num, float goldRate){
		string tempStr = "<size=20><sprite=16></size>x" + num + "\n";
		for (int i = 0; i < num; i++) {
			EntityMgr.Instance.createRewardBox (this.getBoxReward (), new Vector2 (UnityEngine.Random.Range (-350, 350), UnityEngine.Random.Range (-350, 350)));
		}
		if (UnityEngine.Random.value <= goldRate) {
			EntityMgr.Instance.createGoldBox (this.getBoxReward () * 3, new Vector2 (UnityEngine.Random.Range (-350, 350), UnityEngine.Random.Range (-350, 350)));
			tempStr += "<size=20><sprite=17></size><#ff8080>x1 get!</color>";
		}
		return tempStr;
	}

	/// <summary>
	/// Spawns actors for wagon UIDs 0 to unlockedWagonID; the current wagon is placed at the
	/// current town with auto travel off, and the others start at random towns on auto travel. The
	/// main wagon is then brought to the top.
	/// </summary>
	public void reloadWagonList(){
		for (int i = 0; i <= this.unlockedWagonID; i++) {
			// 新しく生成する
			WagonActorCtrl wac = EntityMgr.Instance.createWagon (wagonList[i], Vector2.zero);
			allWagonActors.Add (wac);

			if (i == this.crntWagonID) {  // 選んでる獣車
				this.mainWagon = wac;
				wac.setPos (TownMgr.Instance.crntTownID);
				wac.setAuto (false);  // 自動移動プログラムを外す
			} else {
				wac.setPos (UnityEngine.Random.Range(0, TownMgr.Instance.unlockedTownID + 1));
				wac.setAuto (true);  // 自動移動開始
			}

			if (wagonList[i].wagonHeight > 0f) {
				wac.transform.SetAsLastSibling ();  // 常に上に
			} else {
				wac.transform.SetAsFirstSibling ();  // 常に下に
			}
		}
		this.mainWagon.transform.SetAsLastSibling ();  // 常に上に
	
		// 乗組員のリロード
		for (int i = 0; i < wagonList.Count; i++) {
			for (int j = 0; j < wagonList [i].crewList.Count; j++) {
				CrewDataRow cdr = Google2u.CrewData.Instance.Rows[wagonList[i].crewList[j].crewID];
				wagonList [i].crewList [j].setCrew (cdr);
			}
			for (int j = 0; j < wagonList [i].stickList.Count; j++) {
				Google2u.StickDataRow sdr = Google2u.StickData.Instance.Rows[wagonList[i].stickList[j].stickID];
				wagonList [i].stickList [j].setStick (sdr);
			}
			wagonList [i].updateWagonStats ();
		}

		this.updateStockTotal ();
		this.updateStockNum ();
		this.updateIdleMoney ();
	}

	/// <summary>
	/// Empty candidate lists are regenerated with maxRarity 1; existing candidates have their table
	/// rows reapplied by ID.
	/// </summary>
	public void reloadNewCrewAndStickList(){
		if (WagonMgr.Instance.newCrewList.Count <= 0) {  
			// 新規仕事リストがなければ
			WagonMgr.Instance.reloadCrewList (1);
		} else {
			for (int i = 0; i < WagonMgr.Instance.newCrewList.Count; i++) {
				CrewDataRow cdr = Google2u.CrewData.Instance.Rows[WagonMgr.Instance.newCrewList[i].crewID];
				WagonMgr.Instance.newCrewList [i].setCrew (cdr);
			}
		}

		if (WagonMgr.Instance.newStickList.Count == 0) {
			// 新規仕事リストがなければ
			WagonMgr.Instance.reloadStickList (1);
		} else {
			for (int i = 0; i < WagonMgr.Instance.newStickList.Count; i++) {
				Google2u.StickDataRow sdr = Google2u.StickData.Instance.Rows[WagonMgr.Instance.newStickList[i].stickID];
				WagonMgr.Instance.newStickList [i].setStick (sdr);
			}
		}
	}

	/// <summary>
	/// Restores the level-up and idle-earnings arrows from the stored values, and shows help when
	/// the game is at level 1 with no experience.
	/// </summary>
	public void reloadTraderLv(){
		// 経験値、利益確定を見る
		if (this.checkExp ()) {  // まだレベル上げてない場合は、レベルアップの矢印表示
			expIsFull (true);
			expNum.Value = getNextExp ();  // 次の必要量で止めておく
		}
		if (this.idleMoneyNum.Value >= getIdleMoneyLimit ()) {   // 売り上げを回収してない場合、
			IdleMoneyIsFull (true);
		}
		if (this.traderLv.Value == 1 && this.expNum.Value == 0) {
			showHelpPnl ();
		}
	}

	/// <summary>
	/// Reapplies the upgrade levels to capacity, defence and repair.
	/// </summary>
	public void reloadUpgrade(){
		this.reflectUpgrade ();
	}

}

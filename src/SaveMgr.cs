/*
 * Saves and loads the game state across three rotating save slots, keyed as slot name plus "?tag="
 * plus field tag. safeSave starts saveAllData on the current slot and then advances the slot, so
 * successive saves cycle 0, 1, 2, 0. loadLatest picks the slot with the newest timestamp, loads it
 * through loadAllData and points the next save at the following slot, leaving the loaded one
 * intact. The nowSaving flag stops saves from overlapping, and values that must match in every
 * slot (stones, language) are written to all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UniRx;

public class SaveMgr : SingletonMonoBehaviour<SaveMgr>
{
	/// <summary>
	/// Subtracting this from DateTime.Now gives the seconds stored as save and idle timestamps,
	/// counted on the device's local clock.
	/// </summary>
	private static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

	public static int maxIdleTime = 28800; //8時間分のチャージ。

	private int idleTime;
	private int adMoneyIdleTime;
	private int adStoneIdleTime;

	//save data
	private string[] saveTags = new string[] { "save00", "save01", "save02"};
	/// <summary>
	/// Slot the next save writes to; tChangeSlot always keeps it inside 0 to saveTags.Length - 1.
	/// </summary>
	private int crntSlot;
	
	Coroutine cSaveAllData;
	Coroutine cLoadAllData;
	/// <summary>
	/// Set for the whole run of saveAllData, so safeSave refuses to start a second save that would
	/// interleave writes to the slots.
	/// </summary>
	bool nowSaving;

	public bool isReviewed;

	public void startAutoSave()
	{
		// Each call adds another 10-second subscription; a tick that lands while a save is running
		// is skipped by safeSave.
		Observable.Interval(TimeSpan.FromSeconds(10)).Subscribe(_ =>
		{
			safeSave();
		});
	}

	public bool safeSave()
	{
		if(nowSaving)
		{
			return false;
		}

		cSaveAllData = StartCoroutine(saveAllData(crntSlot));
		// The slot advances as soon as the save starts, so the next save targets the following
		// slot even before this one finishes.
		tChangeSlot();
		return true;
	}

	public void loadLatest()
	{
		int latestSlot = 0;
		long latestTime = 0;

		// Only a strictly newer stamp wins, so slots stamped 0 (never saved or unfinished) are
		// skipped; stamps 100, 300, 200 give slot 1, and all zeros fall back to slot 0.
		for(int i = 0; i < saveTags.Length; i++)
		{
			long tempTime = tGetTimeStamp(i);

			if(latestTime < tempTime)
			{
				latestTime = tempTime;
				latestSlot = i;
			}
		}
		
		cLoadAllData = StartCoroutine(loadAllData(latestSlot));
		// Advancing past the loaded slot makes the next save go to the one after it (loaded 1,
		// next save 2), so the newest data is not overwritten first.
		crntSlot = latestSlot;
		tChangeSlot();
	}

	//セーブ
	private IEnumerator saveAllData(int slot)
	{
		nowSaving = true;
		float duration = Time.realtimeSinceStartup;
		// The stamp is zeroed before any field is written and set for real only at the end, so a
		// save that stops partway leaves 0, which loadLatest treats as never saved.
		tInitTimeStamp(slot);

		// Each yielded helper runs as a nested coroutine that writes one key and waits a frame,
		// spreading the save over several frames.
		yield return tSaveData<int>(slot, "crntWagonID", WagonMgr.Instance.crntWagonID);
		yield return tSaveData<int>(slot, "crntTownID", TownMgr.Instance.crntTownID);
		yield return tSaveData<int>(slot, "unlockedTownID", TownMgr.Instance.unlockedTownID);
		yield return tSaveData<int>(slot, "unlockedItemID", WagonMgr.Instance.unlockedItemID);
		yield return tSaveData<int>(slot, "unlockedWagonID", WagonMgr.Instance.unlockedWagonID);
		yield return tSaveData<int>(slot, "unlockedCrewID", WagonMgr.Instance.unlockedCrewID);

		yield return tSaveRxData<long>(slot, "moneyNum", WagonMgr.Instance.moneyNum);
		// Stones go to every slot, so loading any slot gives the same stone count.
		yield return tSaveRxDataAll<int>("stoneNum", WagonMgr.Instance.stoneNum);
		yield return tSaveRxData<int>(slot, "idleMoneyNum", WagonMgr.Instance.idleMoneyNum);
		yield return tSaveRxData<int>(slot, "traderLv", WagonMgr.Instance.traderLv);
		yield return tSaveRxData<int>(slot, "expNum", WagonMgr.Instance.expNum);

		yield return tSaveArray<int>(slot, "parties", WagonMgr.Instance.crntUgLv);
		yield return tSaveList<ItemAttr>(slot, "itemList", WagonMgr.Instance.itemList);

		yield return tSaveList<CrewAttr>(slot, "newCrewList", WagonMgr.Instance.newCrewList);
		yield return tSaveList<StickAttr>(slot, "newStickList", WagonMgr.Instance.newStickList);
		
		yield return tSaveList<int>(slot, "filterIDs", TownMgr.Instance.filterIDs);

		yield return tSaveList<TownAttr>(slot, "townList", TownMgr.Instance.townList);
		yield return tSaveList<WagonAttr>(slot, "wagonList", WagonMgr.Instance.wagonList);

		yield return null;
		tSaveTimeStamp(slot);
		duration = Time.realtimeSinceStartup - duration;
		nowSaving = false;
	}

	//ロード
	private IEnumerator loadAllData(int slot = 0)
	{
		float duration = Time.realtimeSinceStartup;

		// tLoadData is not a coroutine: the out field is set during the call, and only its bool
		// result is yielded.
		yield return tLoadData<int>(slot, "crntWagonID", out WagonMgr.Instance.crntWagonID, 0);
		yield return tLoadData<int>(slot, "crntTownID", out TownMgr.Instance.crntTownID, 0);
		// The last argument is the value used when the slot has no such key, as on a first launch.
		yield return tLoadData<int>(slot, "unlockedTownID", out TownMgr.Instance.unlockedTownID, 3);
		yield return tLoadData<int>(slot, "unlockedItemID", out WagonMgr.Instance.unlockedItemID, 3);
		yield return tLoadData<int>(slot, "unlockedWagonID", out WagonMgr.Instance.unlockedWagonID, 0);
		yield return tLoadData<int>(slot, "unlockedCrewID", out WagonMgr.Instance.unlockedCrewID, 4);

		yield return tLoadRxData<long>(slot, "moneyNum", WagonMgr.Instance.moneyNum, 1500);
		yield return tLoadRxData<int>(slot, "stoneNum", WagonMgr.Instance.stoneNum, 0);
		yield return tLoadRxData<int>(slot, "idleMoneyNum", WagonMgr.Instance.idleMoneyNum, 0);
		yield return tLoadRxData<int>(slot, "traderLv", WagonMgr.Instance.traderLv, 1);
		yield return tLoadRxData<int>(slot, "expNum", WagonMgr.Instance.expNum, 0);
		
		yield return tLoadArray<int>(slot, "parties", WagonMgr.Instance.crntUgLv);
		yield return tLoadList<ItemAttr>(slot, "itemList", WagonMgr.Instance.itemList);

		yield return tLoadList<CrewAttr>(slot, "newCrewList", WagonMgr.Instance.newCrewList);
		yield return tLoadList<StickAttr>(slot, "newStickList", WagonMgr.Instance.newStickList);

		yield return tLoadList<int>(slot, "filterIDs", TownMgr.Instance.filterIDs);

		// Towns and wagons are merged into the lists that already exist rather than replaced; see
		// tLoadTownList and tLoadWagonList.
		yield return tLoadTownList(slot);
		yield return tLoadWagonList(slot);

		duration = Time.realtimeSinceStartup - duration;
		// Raised only after every field is in place, so anything waiting on this flag sees fully
		// loaded data.
		GameMgr.Instance.isLoaded.Value = true;
	}

	//特定のスロットのセーブデータを削除
	public void deleteSaveData(int slot)
	{
		if(slot < 0 || saveTags.Length <= slot)
		{
			Debug.Log("wrong slot:" + slot);
			return;
		}

		Debug.Log("delete slot:" + slot);
		ES2.Delete(saveTags[slot]);
	}

	//放置時間の取得
	public int getIdleTime()
	{
		return idleTime;
	}

	//放置時間の記録を初期化
	public void initIdleTime()
	{
		idleTime = 0;
	}

	//どのスロットにセーブしても言語設定は反映
	public void saveLangSetting(LangType lType)
	{
		// Written to every slot so the setting survives whichever slot is saved or deleted next.
		for(int i = 0; i < saveTags.Length; i++)
		{
			tSaveSettingData<LangType>(i, "crntLang", lType);
		}
	}

	public LangType getLangSetting()
	{
		int slot = 0;
		LangType lType;
		// Reads slot 0 only and falls back to English when no key exists.
		tLoadData<LangType>(slot, "crntLang", out lType, LangType.en);
		return lType;
	}

	public void loadLangSetting()
	{
		int slot = 0;
		tLoadData<LangType>(slot, "crntLang", out GameMgr.Instance.crntLang, LangType.en);
	}

	public void saveSettingData()
	{
		int slot = 0;
		tSaveSettingData<float>(slot, "bgmVol", AudioMgr.Instance.bgmVol);
		tSaveSettingData<float>(slot, "soundVol", AudioMgr.Instance.soundVol);
	}

	public void loadSettingData()
	{
		int slot = 0;
		tLoadData<LangType>(slot, "crntLang", out GameMgr.Instance.crntLang, LangType.ja);
		// The current volumes act as the defaults, so a missing key leaves each volume unchanged.
		tLoadData<float>(slot, "bgmVol", out AudioMgr.Instance.bgmVol, AudioMgr.Instance.bgmVol);
		tLoadData<float>(slot, "soundVol", out AudioMgr.Instance.soundVol, AudioMgr.Instance.soundVol);
	}

	public void saveReviewFlag()
	{
		int slot = 0;
		isReviewed = true;
		tSaveSettingData<bool>(slot, "isReviewed", isReviewed);
	}

	public bool getReviewFlag()
	{
		int slot = 0;
		// Overwrites the isReviewed field with the stored value, or with false when nothing is
		// stored.
		tLoadData<bool>(slot, "isReviewed", out isReviewed, false);
		return isReviewed;
	}

	//スロットをずらす
	private void tChangeSlot()
	{
		crntSlot++;
		if(crntSlot >= saveTags.Length)
		{
			crntSlot = 0;
		}
	}
		
	private IEnumerator tLoadTownList(int slot)
	{
		string tag = "townList";
		List<TownAttr> loadList = new List<TownAttr>();
		// With no saved list, the existing town entries keep all their current values.
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			loadList = ES2.LoadList<TownAttr>(saveTags[slot] + "?tag=" + tag);

			//基本情報だけ残して上書き
			for (int i = 0; i < TownMgr.Instance.townList.Count; i++)
			{
				// Matching is by index: only itemFlagList is taken from the save, saved entries
				// past the current list's length are ignored, and current entries past the saved
				// length stay as they are.
				if(i < loadList.Count)
				{
					TownMgr.Instance.townList[i].itemFlagList = loadList[i].itemFlagList;
				}
			}
		}
		
		yield return null;
	}

	private IEnumerator tLoadWagonList(int slot)
	{
		string tag = "wagonList";
		List<WagonAttr> loadList = new List<WagonAttr>();
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			loadList = ES2.LoadList<WagonAttr>(saveTags[slot] + "?tag=" + tag);

			//基本情報だけ残して上書き
			for (int i = 0; i < WagonMgr.Instance.wagonList.Count; i++)
			{
				if(i < loadList.Count)
				{
					// Only position and assigned crew and sticks come from the save; the wagon's
					// other fields keep their current values.
					WagonMgr.Instance.wagonList[i].crntTown	= loadList[i].crntTown;
					WagonMgr.Instance.wagonList[i].crewList = loadList[i].crewList;
					WagonMgr.Instance.wagonList[i].stickList = loadList[i].stickList;
				}
			}
		}
		
		yield return null;
	}



	//セーブ系（以下）

	//mutableなデータの保存
	private IEnumerator tSaveData<T>(int slot, string tag, T data)
	{
		ES2.Save<T>(data, saveTags[slot] + "?tag=" + tag);
		yield return null;
	}
	
	private bool tLoadData<T>(int slot, string tag, out T data, T defaultValue)
	{
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			data = ES2.Load<T>(saveTags[slot] + "?tag=" + tag);
			return true;
		}
		else
		{
			data = defaultValue;
			return false;
		}
	}

	//mutableなReactivePropertyの保存
	private IEnumerator tSaveRxData<T>(int slot, string tag, ReactiveProperty<T> data)
	{
		//基本的には何型でも保存できるはずだが、稀なケースでlongだけうまく動かないことがあった
		//なので一度いったん変数に落とす
		T tempVal = data.Value;
		// Saving the copied value instead of the property object is what the comment above relies
		// on.
		ES2.Save<T>(tempVal, saveTags[slot] + "?tag=" + tag);
		yield return null;
	}

	//スロットに依存しないデータは全スロットに保存する必要がある
	private IEnumerator tSaveRxDataAll<T>(string tag, ReactiveProperty<T> data)
	{
		// The value is read once, so every slot receives the same number even if the property
		// changes mid-loop.
		T tempVal = data.Value;
		for(int i = 0; i < saveTags.Length; i++)
		{
			ES2.Save<T>(tempVal, saveTags[i] + "?tag=" + tag);
		}

		yield return null;
	}

	//mutableなReactivePropertyの読み込み（初期値の引数つき）
	private IEnumerator tLoadRxData<T>(int slot, string tag, ReactiveProperty<T> data, T defaultValue)
	{
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			data.Value = ES2.Load<T>(saveTags[slot] + "?tag=" + tag);
		}
		else
		{
			// Resetting to the default when the key is missing keeps a value from a previous load
			// out of the new state.
			data.Value = defaultValue;
		}

		yield return null;
	}

	//子要素がハンドコードされてないClass型List用
	private IEnumerator tSaveList<T>(int slot, string tag, List<T> data)
	{
		ES2.Save<T>(data, saveTags[slot] + "?tag=" + tag);
		yield return null;
	}

	private IEnumerator tLoadList<T>(int slot, string tag, List<T> data)
	{
		// The target is cleared first, so a missing key leaves it empty rather than keeping old
		// entries.
		data.Clear();
		List<T> loadList = new List<T>();

		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			loadList = ES2.LoadList<T>(saveTags[slot] + "?tag=" + tag);
			data.AddRange(loadList);
		}

		yield return null;
	}

	private IEnumerator tSaveArray<T>(int slot, string tag, T[] data)
	{
		ES2.Save<T>(data, saveTags[slot] + "?tag=" + tag);
		yield return null;
	}

	private IEnumerator tLoadArray<T>(int slot, string tag, T[] data)
	{
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			T[] tempArray = ES2.LoadArray<T>(saveTags[slot] + "?tag=" + tag);
			// Copies saved values into the existing array by index; entries past the saved length
			// keep their values.
			for (int i = 0; i < tempArray.Length; i++)
			{
				data[i] = tempArray[i];
			}
		}
		yield return null;
	}

	private IEnumerator tSaveDictionary<Tkey, Tval>(int slot, string tag, Dictionary<Tkey, Tval> data)
	{
		ES2.Save<Tkey, Tval>(data, saveTags[slot] + "?tag=" + tag);
		yield return null;
	}

	private IEnumerator tLoadDictionary<Tkey, Tval>(int slot, string tag, Dictionary<Tkey, Tval> data)
	{
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			Dictionary<Tkey, Tval> csvData = ES2.LoadDictionary<Tkey, Tval>(saveTags[slot] + "?tag=" + tag);
			// Adds to the given dictionary without clearing it first.
			foreach (KeyValuePair<Tkey, Tval> pair in csvData)
			{
				data.Add(pair.Key, pair.Value);
			}
		}

		yield return null;
	}

	//ReactivePropertyはこうしないとセーブできない
	private void tSaveReactiveArray<T>(int slot, string tag, ReactiveProperty<T>[] data)
	{
		// Unwraps each property's Value into a plain array, which is what gets written.
		T[] tempArray = new T[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			tempArray[i] = data[i].Value;
		}
		ES2.Save<T>(tempArray, saveTags[slot] + "?tag=" + tag);
	}

	private bool tLoadReactiveArray<T>(int slot, string tag, ReactiveProperty<T>[] data, T defaultValue)
	{
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			T[] tempArray = ES2.LoadArray<T>(saveTags[slot] + "?tag=" + tag);
			// The count comes from the target array, and missing data sets every element to the
			// single default.
			for (int i = 0; i < data.Length; i++)
			{
				data[i].Value = tempArray[i];
			}
			return true;
		}
		else
		{
			Debug.Log(tag + " data not exists.");
			for (int i = 0; i < data.Length; i++)
			{
				data[i].Value = defaultValue;
			}
			return false;
		}
	}

	private bool tLoadReactiveArray<T>(int slot, string tag, ReactiveProperty<T>[] data, T[] defaultValue)
	{
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			T[] tempArray = ES2.LoadArray<T>(saveTags[slot] + "?tag=" + tag);
			for (int i = 0; i < data.Length; i++)
			{
				data[i].Value = tempArray[i];
			}
			return true;
		}
		else
		{
			Debug.Log(tag + " data not exists.");
			for (int i = 0; i < data.Length; i++)
			{
				// Each element gets its own default from the matching index of defaultValue.
				data[i].Value = defaultValue[i];
			}
			return false;
		}
	}

	private void tInitTimeStamp(int slot)
	{
		string tag = "timeStamp";
		long timeStamp = 0;
		ES2.Save<long>(timeStamp, saveTags[slot] + "?tag=" + tag);
	}

	private void tSaveTimeStamp(int slot)
	{
		string tag = "timeStamp";
		long timeStamp = (long)(DateTime.Now - UnixEpoch).TotalSeconds;
		ES2.Save<long>(timeStamp, saveTags[slot] + "?tag=" + tag);
	}

	//セーブデータ選択時に表示されるので、スロットごとに取得できるようにしている
	//放置時間に変換すると複雑になるのでいったんタイムスタンプをそのまま返す
	public long tGetTimeStamp(int slot)
	{
		if(slot < 0 || saveTags.Length <= slot)
		{
			Debug.Log("wrong slot:" + slot);
			return 0;
		}

		string tag = "timeStamp";
		long timeStamp = 0;
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			// Returns seconds since the epoch, with 0 meaning the slot is out of range or has
			// never finished a save.
			timeStamp = ES2.Load<long>(saveTags[slot] + "?tag=" + tag);
		}
		else
		{
			return 0;
		}

		return timeStamp;
	}

	private int tGetIdleTime(string tag = "idleTime")
	{
		int slot = 0;
		long idleTime = 0;
		// Reads from slot 0 only, matching the note below that this time is shared across slots.
		if (ES2.Exists(saveTags[slot] + "?tag=" + tag))
		{
			idleTime = ES2.Load<long>(saveTags[slot] + "?tag=" + tag);
		}
		else
		{
			return 0;
		}

		//著しく変化してくることはない放置時間と、
		//ログインカウントは同じタイミングで保存するのでタイムカウントはスロット共通
		long nextTime = (long)(DateTime.Now - UnixEpoch).TotalSeconds;
		// Elapsed seconds since the stored moment; a stored 1000 with now at 4600 gives 3600, and
		// a stored 0 gives 0.
		long diffTime = (idleTime > 0) ? nextTime - idleTime : 0;
		// Caps the result at maxIdleTime, so an elapsed 40000 becomes 28800.
		int outPut = (diffTime > maxIdleTime) ? maxIdleTime : (int)diffTime;
		return outPut;
	}

	private void tSaveSettingData<T>(int slot, string tag, T data)
	{
		ES2.Save<T>(data, saveTags[slot] + "?tag=" + tag);
	}

	//デバッグログ用
	public void referRxSaveData<T>(string tag)
	{
		// Builds a log of the tag's value in each slot, or "not exist." when that slot has no key.
		string outPut = tag + "\n";
		T savedData;
		for (int i = 0; i < saveTags.Length; i++)
		{
			outPut += "slot" + i + " : ";
			if (ES2.Exists(saveTags[i] + "?tag=" + tag))
			{
				savedData = ES2.Load<T>(saveTags[i] + "?tag=" + tag);
				outPut += savedData;
			}
			else
			{
				outPut += "not exist.";
			}
			outPut += "\n";
		}
		Debug.Log(outPut);
	}
	
	public void deleteAllSaveData()
	{
		// Deletes each slot in turn through deleteSaveData's range-checked path.
		for(int i = 0; i < saveTags.Length; i++)
		{
			deleteSaveData(i);
		}
	}
}

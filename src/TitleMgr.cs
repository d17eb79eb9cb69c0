/*
 * Drives the title screen: the start button loads the "main" scene, and two toggles choose
 * Japanese or English. Start wires up the handlers and sets the toggles from the stored language.
 * A click on a toggle saves the choice to every save slot and updates the notice text.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UniRx;
using UniRx.Triggers;
using TMPro;

public class TitleMgr : SingletonMonoBehaviour<TitleMgr>
{
	public Button startBtn;
	public List<Toggle> langTgl;
	public Image wagonImg;
	public TextMeshProUGUI infoTMP;

	void Start ()
	{
		startBtn.OnClickAsObservable().Subscribe(x => startBtnPressed());

		//Making Lang Toggle Setting
		for(int i = 0; i < langTgl.Count; i++)
		{
			// The loop variable is copied so each handler sees its own toggle index instead of the
			// final value of i.
			int index = i;
			langTgl[index]
				.OnPointerClickAsObservable()
				.Where(x => langTgl[index].isOn == true)
				.Subscribe(x => langChanged(index));
		}

		//Setting Lang Toggles
		switch(SaveMgr.Instance.getLangSetting())
		{
			case LangType.ja:
				setLangTgl(true, false);
				break;
			case LangType.en:
				setLangTgl(false, true);
				break;
			default:
				// Any language other than Japanese shows the English option.
				setLangTgl(false, true);
				break;
		}
	}

	public void moveWagon()
	{
		// Moves the image to local x 40 over 2 seconds and repeats the move back and forth for 5
		// loops.
		wagonImg.transform.DOLocalMoveX(40f, 2f).SetLoops(5, LoopType.Yoyo);
	}

	public void startBtnPressed()
	{
		SceneManager.LoadScene("main");
	}

	public void langChanged(int langID)
	{
		switch(langID)
		{
			case 0:
				Debug.Log("日本語に設定");
				SaveMgr.Instance.saveLangSetting(LangType.ja);
				infoTMP.SetText("アプリをアンインストールすると\n" +
					"全てのセーブデータが失われますので" +
					"\b\n必要であればバックアップをお願いします");
				break;
			
			case 1:
				Debug.Log("英語に設定");
				SaveMgr.Instance.saveLangSetting(LangType.en);
				infoTMP.SetText("You will lose all your progress\n" +
					"when you uninstall this app.\n" +
					"Please make a backup if needed.");
				break;
		}
	}

	private void setLangTgl(bool ja, bool en)
	{
		// Setting isOn from code raises no pointer click, so this does not re-save the language.
		langTgl[0].isOn = ja;
		langTgl[1].isOn = en;

		if(ja)
		{
			infoTMP.SetText("アプリをアンインストールすると\n" +
				"全てのセーブデータが失われますので" +
				"\b\n必要であればバックアップをお願いします");
		}

		if(en)
		{
			infoTMP.SetText("You will lose all your progress\n" +
				"when you uninstall this app.\n" +
				"Please make a backup if needed.");
		}
	}
}

/*
 * Creates the title scene's objects at run time: an ES2Init component and a SaveMgr first, then a
 * TitleMgr whose fields are filled with the objects made here. Each language toggle is named by
 * its index, so langTgl[i] carries the label langs[i], and putting them all in one ToggleGroup
 * lets only one be on at a time. The wagon image gets a Button, so clicking it calls
 * TitleMgr.moveWagon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The title scene, built in code where Unity would load its scene file (helpers shared with MainScene).
public static class TitleScene
{
    public static void Build()
    {
        new GameObject("ES2Init").AddComponent<ES2Init>();
        MainScene.Make<SaveMgr>("SaveMgr", null);

        TitleMgr title = MainScene.Make<TitleMgr>("TitleMgr", null);
        title.startBtn = MainScene.Btn("startBtn", null, null, "Start");
        Transform tgls = MainScene.Obj("langTgl", null).transform;
        string[] langs = { "日本語", "English" };
        title.langTgl = new List<Toggle>();
        for (int i = 0; i < langs.Length; i++)
        {
            title.langTgl.Add(MainScene.Make<Toggle>(i.ToString(), tgls));
            MainScene.Tmp("label", title.langTgl[i].transform, langs[i]);
        }
        ToggleGroup langGroup = tgls.gameObject.AddComponent<ToggleGroup>();
        foreach (Toggle tgl in title.langTgl) tgl.group = langGroup;
        title.wagonImg = MainScene.Make<Image>("wagonImg", null);
        title.wagonImg.gameObject.AddComponent<Button>().onClick.AddListener(title.moveWagon);
        title.infoTMP = MainScene.Tmp("infoTMP", null);
    }
}

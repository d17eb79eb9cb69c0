/*
 * Spawns game objects from prefabs under fixed parent transforms and destroys tracked dialog
 * objects. Every create method goes through tInstantiatePrefab, which names the clone, parents it
 * and places it locally. The create method then hands the spawn its data through the prefab's
 * controller component, while the destroy methods empty or trim dialogList.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntityMgr : SingletonMonoBehaviour<EntityMgr>
{
    [Header("Parents")]
    public Transform Wagons;
    public Transform Popups;
    public Transform UIFrontPopups;

    [Header("Prefabs")]
    public GameObject okDialogPrefab;
    public GameObject wagonPrefab;
    public GameObject rewardBoxPrefab;
    public GameObject goldBoxPrefab;
    public GameObject popupTMPPrefab;

    [Header("Entities")]
    public List<GameObject> dialogList = new List<GameObject>();
    public List<GameObject> popupList = new List<GameObject>();



    //------------------------- wagon

    public WagonActorCtrl createWagon(WagonAttr wa, Vector2 pos)
    {
        GameObject go = tInstantiatePrefab("wagon", wagonPrefab, Wagons, pos);
        // setWagon runs before the controller is returned, so the caller receives an actor already
        // bound to wa.
        go.GetComponent<WagonActorCtrl>().setWagon(wa);
        return go.GetComponent<WagonActorCtrl>();
    }

    //------------------------- Box

    public void createRewardBox(int reward, Vector2 pos)
    {
        GameObject go = tInstantiatePrefab("box", rewardBoxPrefab, Popups, pos);
        go.GetComponent<RewardBoxCtrl>().setBox(reward);
    }

    public void createGoldBox(int reward, Vector2 pos)
    {
        // Gold boxes differ from reward boxes only in their prefab; both are named "box" and set
        // up through RewardBoxCtrl.setBox.
        GameObject go = tInstantiatePrefab("box", goldBoxPrefab, Popups, pos);
        go.GetComponent<RewardBoxCtrl>().setBox(reward);
    }

    //------------------------- Event

    public void createPopupUGUI(string str, Vector3 pos, float delay = 0)
    {
        // The cast drops z, and the Vector3 parameter restores it as 0, so a pos of (10, 20, 5)
        // places the popup at local (10, 20, 0).
        GameObject go = tInstantiatePrefab("popup", popupTMPPrefab, Popups, (Vector2)pos);
        go.GetComponent<PopupUGUICtrl>().setPopup(str, delay);
    }

    public void createPopupUGUIonUIFront(string str, Vector3 pos, float delay = 0)
    {
        GameObject go = tInstantiatePrefab("popup", popupTMPPrefab, UIFrontPopups, (Vector2)pos);//UIフロント
        go.GetComponent<PopupUGUICtrl>().setPopup(str, delay);
    }

    public void createAlartText(string str, float lifeTime = 1.0f )
    {

    }

    public void createMoneyFx()
    {
        
    }



    //---------------------------------destroyEntity

    //-------- Dialog Destroy

    public void destroyDialog()
    {
        tDestroyEntityList(dialogList);
    }

    public void destroyDialog(GameObject dialog)
    {
        if (dialogList.Count > 0)
        {
            // Destroy takes effect at the end of the frame, and the list is only changed after the
            // loop, because removing inside foreach would throw; Remove drops just the first
            // matching entry.
            foreach (GameObject dg in dialogList)
            {
                if (dialog == dg)
                {
                    Destroy(dg);
                }
            }
            dialogList.Remove(dialog);
        }
    }



    //------------------------------------Util

    GameObject tInstantiatePrefab(string objName, GameObject prefab, Transform parent, Vector3 pos)
    {
        GameObject go = Instantiate(prefab) as GameObject;

        go.name = objName;

        // Passing false keeps the clone's local values instead of its world position, so the
        // localPosition set next is in the parent's space.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = pos;//Vector2型はだめ

        return go;
    }

    GameObject tInstantiatePrefab(string objName, GameObject prefab, Transform parent)
    {
        GameObject go = Instantiate(prefab) as GameObject;

        go.name = objName;

        go.transform.SetParent(parent, false);
        go.transform.localPosition = prefab.transform.localPosition;//Vector2型はだめ

        return go;
    }

    void tDestroyEntityList(List<GameObject> entityList)
    {
        if (entityList.Count > 0)
        {
            foreach (GameObject entity in entityList)
            {
                Destroy(entity);
            }
            // Clear comes after the loop so the list is not modified during enumeration; an empty
            // list is skipped entirely.
            entityList.Clear();
        }
    }

}

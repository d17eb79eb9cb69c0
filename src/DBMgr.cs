/*
 * Maps numeric ids to sprites and localized strings. allSpr is one sheet with fixed offsets: icons
 * from 0, towns from 24, items from 64, boats from 80 and robbers from 120. getItemStr and
 * getTownStr build rich-text sprite tags with the same offsets. Localized text is picked by
 * GameMgr's language index.
 */
using UnityEngine;
using Google2u;

public class DBMgr : SingletonMonoBehaviour<DBMgr>
{
    public Sprite[] allSpr;
    public Sprite[] wagonEventSpr;
    public Sprite emptySpr;

    public Sprite getIconSpr(int id)
    {
        return tGetSpr(allSpr, id);
    }

    public Sprite getItemSpr(int id)
    {
        // Item 3 becomes allSpr[67].
        return tGetSpr(allSpr, id + 64);
    }

    public string getItemName(int id)
    {
        return ItemData.Instance.Rows[id]._name[GameMgr.Instance.getLangIndex()];
    }

    public string getItemStr(int id)
    {
        return "<sprite=" + (id + 64) + ">";
    }

    /// <summary>
    /// Unlike the other getters, this indexes the array directly with no emptySpr fallback, so an
    /// index out of range throws IndexOutOfRangeException.
    /// </summary>
    public Sprite getBoatSpr(int spriteID)
    {
        return allSpr[spriteID + 80];
    }

    public Sprite getLockSpr()
    {
        return allSpr[4];
    }

    public Sprite getTownSpr(int id)
    {
        return tGetSpr(allSpr, id + 24);
    }

    public string getTownStr(int id)
    {
        return "<sprite=" + (id+24) + ">";
    }

    public string getTownDes(int id)
    {
        return TownData.Instance.Rows[id]._des[GameMgr.Instance.getLangIndex()];
    }

    public Sprite getWagonEventIcon(int eventID)
    {
        return tGetSpr(wagonEventSpr, eventID);
    }

    public Sprite getRobberSpr(int robberID)
    {
        return tGetSpr(allSpr, robberID + 120);
    }

    public Sprite getEmptySpr()
    {
        return emptySpr;
    }

    public string getStr(string strID)
    {
        var myLang = LangData.Instance.GetRow(strID);

        if(myLang == null)
        {
            return "---";
        }

        string result = myLang._name[GameMgr.Instance.getLangIndex()];

        return result;
    }

    /// <summary>
    /// An index below 0 or past the end is logged and returns emptySpr.
    /// </summary>
    public Sprite tGetSpr(Sprite[] sprList, int index)
    {
        if (index < 0 || sprList.Length <= index)
        {
            Debug.Log("wrong sprite index:" + index);
            return emptySpr;
        }

        return sprList[index];
    }
}

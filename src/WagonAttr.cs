/*
 * Holds one wagon's data-row parameters and the crew and sticks aboard. Adding or removing either
 * one recomputes exStats as the sum of every member's stats. The getters read those totals, adding
 * them to the base speed and the auto reward.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WagonAttr
{
  public string wagonName;
  public int wagonUID;
  public int spriteID;

  public int crewCap;
  public int stickCap;
  public float wagonHeight;

  public bool isMoving;
  public float wagonSpd = 10f;

  int wagonHp = 10;

  public int crntTown = -1;

  int autoReward = 10;

  public List<CrewAttr> crewList = new List<CrewAttr>();
  public List<StickAttr> stickList = new List<StickAttr>();

  public int[] exStats = new int[GameMgr.maxStatsTypeNum];

  public void setParams(Google2u.WagonDataRow wdr)
  {
    wagonName = wdr._name[GameMgr.Instance.getLangIndex()];
    wagonUID = wdr._uid;
    wagonSpd = wdr._spd;
    spriteID = wdr._spriteID;

    crewCap = wdr._crewCap;
    stickCap = wdr._stickCap;
    wagonHeight = wdr._height;

    wagonHp = wdr._hp;
  }

  public void setCrew(CrewAttr ca)
  {
    // An add beyond crewCap is logged and ignored.
    if (crewList.Count >= crewCap)
    {
      Debug.Log("max crew num:" + crewList.Count);
      return;
    }
    crewList.Add(ca);

    updateWagonStats();
  }

  public void removeCrew(CrewAttr ca)
  {
    if (crewList.Contains(ca))
    {
      crewList.Remove(ca);
    }

    // The totals are recalculated even when the crew member was not aboard.
    updateWagonStats();
  }

  public void setStick(StickAttr sa)
  {
    if (stickList.Count >= stickCap)
    {
      Debug.Log("max stick num:" + stickList.Count);
      return;
    }
    stickList.Add(sa);

    updateWagonStats();
  }

  public void removeStick(StickAttr sa)
  {
    if (stickList.Contains(sa))
    {
      stickList.Remove(sa);
    }

    updateWagonStats();
  }

  public int getExStk()  //capacity
  {
    return exStats[(int) StatsType.Stk];
  }

  /// <summary>
  /// The speed is truncated to an int before the bonus is added: a base of 10.7 with +5 gives 15.
  /// </summary>
  public int getSpeed() //spd of wagon
  {
    return (int) wagonSpd + exStats[(int) StatsType.Spd];
  }

  public int getExDef() //defence
  {
    return exStats[(int) StatsType.Def];
  }

  public int getExRpr() //repair
  {
    return exStats[(int) StatsType.Rpr];
  }

  public int getHp()
  {
    return wagonHp;
  }

  public int getAutoReward()
  {
    // The base reward of 10 plus Atw bonuses; for example, +3 gives 13.
    return autoReward + exStats[(int) StatsType.Atw];
  }

  public void updateWagonStats()
  {
    // Zeroing first makes each call a fresh sum, so repeated calls do not double count.
    for (int i=0; i < exStats.Length; i++)
    {
      exStats[i] = 0;
    }

    for (int i=0; i < crewList.Count; i++)
    {
      for (int j=0; j < exStats.Length; j++)
      {
        // getStats(int) adds each member's base and bonus value for this stat index.
        exStats[j] += crewList[i].getStats(j);
      }
    }

    for (int i=0; i < stickList.Count; i++)
    {
      for (int j=0; j < exStats.Length; j++)
      {
        exStats[j] += stickList[i].getStats(j);
      }
    }
  }

  public string getWagonDes()
  {
    // Speed is always shown; the other stats appear only when positive, and Atw is not listed.
    string str = DBMgr.Instance.getStr("speed") + " " + getSpeed() + "\n";
    if (getExStk() > 0)
    {
      str += DBMgr.Instance.getStr("cap") + " +" + getExStk() + " ";
    }
    if (getExDef() > 0)
    {
      str += DBMgr.Instance.getStr("def") + " +" + getExDef() + " ";
    }
    if (getExRpr() > 0)
    {
      str += DBMgr.Instance.getStr("rpr") + " +" + getExRpr();
    }

    return str;
  }
}

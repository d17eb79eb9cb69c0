/*
 * Holds one crew member: base stats filled from a data row, random bonus stats added by addRarity,
 * and text and hire-cost helpers for the UI. getStats sums the base and bonus values for a stat.
 * getCrewDes builds rich text from those sums and colors stats raised by bonuses in the rarity
 * color.
 */
using UnityEngine;

[System.Serializable]
public class CrewAttr
{
  public string crewName;
  public int crewID;
  public int spriteID;
  public int rarity;
  /// <summary>
  /// This array is private and has no SerializeField, so Unity does not serialize it, unlike
  /// exStats.
  /// </summary>
  int[] bsStats = new int[GameMgr.maxStatsTypeNum];
  public int[] exStats = new int[GameMgr.maxStatsTypeNum];

  public void setCrew(Google2u.CrewDataRow cdr)
  {
    crewName = cdr._job[GameMgr.Instance.getLangIndex()];
    crewID = cdr._uid;
    spriteID = cdr._spriteID;

    bsStats[(int) StatsType.Stk] = cdr._stock;
    bsStats[(int) StatsType.Spd] = cdr._speed;
    bsStats[(int) StatsType.Def] = cdr._defence;
    // Atw gets no base value from the row, so it comes only from rarity bonuses.
    bsStats[(int) StatsType.Rpr] = cdr._repair;
  }

  public void addRarity(int maxRarity = 4)
  {
    // Rarity is a weighted index over five weights, and its value is also the number of bonus
    // rolls below; for example, rarity 3 gives three rolls.
    rarity = GameMgr.Instance.tWeightedIndex(new float[] {50f, 26f, 16f, 5f, 3f});
    if (maxRarity < rarity)
    {
      // A roll above the cap falls to 0, not to the cap: with maxRarity 2, a roll of 4 gives a
      // plain crew member.
      rarity = 0;
    }

    for (int i=0; i<rarity; i++)
    {
      // Each roll picks a stat at random, so the same stat can be raised more than once.
      int index = Random.Range(0, GameMgr.maxStatsTypeNum);
      int qty = 0;
      switch ((StatsType) index)
      {
        case StatsType.Atw:
          // The integer Random.Range excludes its maximum, so the ranges are Atw 2-4, Spd 4-10,
          // Stk 5-12 and 1-2 for the others.
          qty = UnityEngine.Random.Range(2, 5);
          break;
        case StatsType.Spd:
          qty = UnityEngine.Random.Range(4, 11);
          break;
        case StatsType.Stk:
          qty = UnityEngine.Random.Range(5, 13);
          break;
        default:
          qty = UnityEngine.Random.Range(1, 3);
          break;
      }

      exStats[index] += qty;
    }
  }

  public int getStats(StatsType sType)
  {
    return getStats((int) sType);
  }

  public int getStats(int statsIndex)
  {
    return bsStats[statsIndex] + exStats[statsIndex];
  }

  public string getCrewDes()
  {
    string tmp = string.Empty;
    if (rarity > 0)
    {
      // Rarity indexes both rarityColStr and rarityMark, so it must stay within their lengths.
      tmp = GameMgr.rarityColStr[rarity] + crewName + GameMgr.rarityMark[rarity] + "</color>\n";
    }
    else
    {
      tmp += crewName + "\n";
    }

    if (getStats(StatsType.Stk) > 0)
    {
      tmp += tGetStatsStr(StatsType.Stk) + " ";
    }
    if (getStats(StatsType.Spd) > 0)
    {
      tmp += tGetStatsStr(StatsType.Spd) + " ";
    }
    if (getStats(StatsType.Def) > 0)
    {
      tmp += tGetStatsStr(StatsType.Def) + " ";
    }
    if (getStats(StatsType.Rpr) > 0)
    {
      tmp += tGetStatsStr(StatsType.Rpr) + " ";
    }

    if (getStats(StatsType.Atw) > 0)
    {
      // The Atw line uses the rarity color even at rarity 0, through rarityColStr[0].
      tmp += "\n" + GameMgr.rarityColStr[rarity] + "+" + getStats(StatsType.Atw) + "G " + DBMgr.Instance.getStr("whenAuto");
    }

    return tmp;
  }

  public int getHireCost()
  {
    // A rarity outside 0-4 keeps the default of 1000.
    int cost = 1000;
    switch (rarity)
    {
      case 0:
        cost = 1000;
        break;
      case 1:
        cost = 5000;
        break;
      case 2:
        cost = 10000;
        break;
      case 3:
        cost = 100000;
        break;
      case 4:
        cost = 500000;
        break;
    }
    return cost;
  }

  public string getHireCostStr()
  {
    // N0 adds group separators, so 10000 shows as 10,000G in an English culture.
    return getHireCost().ToString("N0") + "G";
  }

  private string tGetStatsStr(StatsType sType)
  {
    string retStr = string.Empty;
    switch (sType)
    {
      case StatsType.Stk:
        retStr = DBMgr.Instance.getStr("cap") + "+";
        break;
      case StatsType.Spd:
        retStr = DBMgr.Instance.getStr("spd") + "+";
        break;
      case StatsType.Def:
        retStr = DBMgr.Instance.getStr("def") + "+";
        break;
      case StatsType.Rpr:
        retStr = DBMgr.Instance.getStr("rpr") + "+";
        break;
      default:
        retStr = sType.ToString() + "+";
        break;
    }
    retStr += getStats(sType).ToString();

    // Only stats raised by a bonus get the color wrap.
    if (exStats[(int) sType] > 0)
    {
      retStr = GameMgr.rarityColStr[rarity] + retStr + "</color>";
    }

    return retStr;
  }
}

/*
 * Tracks upgrade levels per type in arrays given to setImpl. It keeps the caller's arrays, so
 * doUpgrade raises levels in them directly, once the index is in range and the level is under its
 * maximum.
 */
using UnityEngine;

public class UpgradeImpl{

    private int maxUgType;
    public int[] crntUgLv;
    public int[] maxUgLv;

	public void setImpl(int ugNum, int[] crnt, int[] max){
        maxUgType = ugNum;
        crntUgLv = crnt;
        maxUgLv = max;
    }

    public bool doUpgrade(int ugID)
    {
        if (!canUpgrade(ugID)) { return false; }
        if (!checkCost(ugID))  { return false; }

        crntUgLv[ugID] += 1;
        return true;
    }

    public bool canUpgrade(int ugID)
    {
        if (ugID < 0 || maxUgType <= ugID)
        {
            Debug.Log("wrong index:" + ugID);
            return false;
        }

        // Example: a current level of 2 with a maximum of 3 gives true, and after one upgrade
        // further calls return false.
        return crntUgLv[ugID] < maxUgLv[ugID];
    }

    public bool checkCost(int ugID)
    {
        return true;
    }
    
}

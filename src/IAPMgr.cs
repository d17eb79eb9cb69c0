/*
 * Turns a completed Unity IAP purchase into stones: the product id selects the amount added
 * through WagonMgr.addStone, and any other id is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPMgr : SingletonMonoBehaviour<IAPMgr>
{
    public void OnPurchaseComplete(Product product)
    {
        Debug.Log(product.definition.id + ": purchased ");

        switch (product.definition.id)
        {
            case "mttier01":
                WagonMgr.Instance.addStone(10);
                break;
            case "mttier08":
                WagonMgr.Instance.addStone(84);
                break;
            case "mttier40":
                WagonMgr.Instance.addStone(440);
                break;
            case "mttier56":
                WagonMgr.Instance.addStone(980);
                break;
        }
    }
}

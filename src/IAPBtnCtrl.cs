/*
 * Forwards a completed purchase's Product to the shared IAPMgr instance for handling.
 */
using UniRx;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IAPBtnCtrl : MonoBehaviour
{
    public void ObPurchaseComplete(Product product)
    {
        IAPMgr.Instance.OnPurchaseComplete(product);
    }



}

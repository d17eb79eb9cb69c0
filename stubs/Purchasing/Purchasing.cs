// Unity IAP stand-in: the store is a billing service; its stand-in answers unpaid unless test code sets StoreStandIn.Paid.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; }

        public ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    [Serializable]
    public class PurchaseCompletedEvent : UnityEvent<Product> {}

    public static class StoreStandIn
    {
        public static bool Paid;
    }

    // The piece Unity IAP puts on a buy button: a click asks the store for productId.
    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public PurchaseCompletedEvent onPurchaseComplete = new PurchaseCompletedEvent();

        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(Purchase);
        }

        void Purchase()
        {
            if (!StoreStandIn.Paid)
            {
                Debug.Log("Purchase of " + productId + " failed: the store stand-in answers unpaid.");
                return;
            }
            onPurchaseComplete.Invoke(new Product(new ProductDefinition(productId)));
        }
    }
}

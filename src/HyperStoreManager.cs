using UnityEngine;
using UnityEngine.Purchasing;

namespace HyperStore
{
    /// <summary>
    /// The in-app store: purchases go to the billing service, and only a paid purchase would
    /// deliver anything.
    /// </summary>
    public class HyperStoreManager : MonoBehaviour, IStoreListener
    {
        public static HyperStoreManager instance;

        bool initialized;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Called on every shop open; only the first call connects to billing.
        /// </summary>
        public void InitializePurchasing()
        {
            if (initialized)
                return;
            initialized = true;
            UnityPurchasing.Initialize(this);
        }

        public void BuyProduct(string productName)
        {
            InitializePurchasing();
            UnityPurchasing.InitiatePurchase(productName);
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("HyperStore: purchase of " + product.id + " failed: " + reason);
        }
    }
}

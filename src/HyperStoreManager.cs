using UnityEngine;

namespace HyperStore
{
    /// <summary>
    /// The in-app store. Billing isn't available on this build: purchasing initialises to "not
    /// available", and a purchase is answered unpaid, so nothing is ever granted.
    /// </summary>
    public class HyperStoreManager : MonoBehaviour
    {
        public static HyperStoreManager instance;

        bool initialized;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Called on every shop open; only the first call asks for billing.
        /// </summary>
        public void InitializePurchasing()
        {
            if (initialized)
                return;
            initialized = true;
            Debug.Log("HyperStore: billing is not available, purchases stay unpaid");
        }

        public void BuyProduct(string productName)
        {
            InitializePurchasing();
            Debug.Log("HyperStore: purchase of " + productName + " failed (unpaid)");
        }
    }
}

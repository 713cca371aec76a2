using UnityEngine;

namespace HyperStore
{
    /// <summary>
    /// The product a store panel sells: ForceProduct picks it by id (an index into productNames),
    /// and the panel's buy button calls Purchase.
    /// </summary>
    public class StoreProduct : MonoBehaviour
    {
        [SerializeField] string[] productNames = { "Starter Pack", "Chichen Deal" };

        int currentProduct;

        public void ForceProduct(int id)
        {
            currentProduct = id;
        }

        public string GetCurrentProductName()
        {
            return productNames[currentProduct];
        }

        public void Purchase()
        {
            if (HyperStoreManager.instance != null)
                HyperStoreManager.instance.BuyProduct(GetCurrentProductName());
        }
    }
}

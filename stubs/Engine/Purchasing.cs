// Stand-in for Unity IAP (UnityEngine.Purchasing): no store can be reached here, so every purchase
// is answered unpaid and nothing is ever delivered.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }

    public class Product
    {
        public string id;
    }

    public interface IStoreListener
    {
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        static IStoreListener listener;

        public static void Initialize(IStoreListener storeListener)
        {
            listener = storeListener;
        }

        /// <summary>The store asks for payment; it is never paid here.</summary>
        public static void InitiatePurchase(string productId)
        {
            Debug.Log("[Billing] " + productId + ": unpaid");
            if (listener != null) listener.OnPurchaseFailed(new Product { id = productId }, PurchaseFailureReason.PaymentDeclined);
        }
    }
}

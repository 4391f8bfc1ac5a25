// Stands in for the store behind Unity IAP's IStoreController and IExtensionProvider: the billing
// stand-in. No payment can be made here, so every purchase fails and restoring finds nothing; only a
// test's own call to CompletePurchaseForTest completes one.
using System;

namespace UnityEngine.Purchasing
{
    public class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private static StoreController current;

        private readonly IStoreListener listener;

        public ProductCollection products { get; }

        public StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
            current = this;
        }

        public void InitiatePurchase(Product product)
        {
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>()
        {
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            callback(false);
        }

        // For tests only: the last initialised store completes a purchase of the product with this id,
        // as a paid purchase would.
        public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
        {
            return current.listener.ProcessPurchase(new PurchaseEventArgs(current.products.WithID(productId)));
        }
    }
}

// Stands in for Unity IAP's UnityPurchasing: initialisation succeeds at once with the products added.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener, new ProductCollection(builder.products));
            listener.OnInitialized(controller, controller);
        }
    }
}

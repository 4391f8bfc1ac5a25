/*
 * Connects Unity IAP to the ruby store items. At Awake the instance registers every ruby product
 * from the directory as consumable. The controller and extension provider it receives are kept in
 * static fields that all calls share. RubyIAP items register through InitializeRubyIAP after
 * BeginInitializeRubyIAP clears the list. Each completed purchase is offered to them in turn until
 * one accepts it. BuyProductID starts purchases, and restoring transactions is attempted only on
 * Apple platforms.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class StoreIAP : MonoBehaviour, IStoreListener {
    private static StoreIAP instance;
    private static List<RubyIAP> rubyIAP = new List<RubyIAP>();

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    [SerializeField] private StoreDirectory directory;

    private void Awake() {
        instance = this;
        InitializePurchasing();
    }

    /// <summary>
    /// Retries initialization if needed, but UnityPurchasing.Initialize reports back
    /// asynchronously, so this can still return false for a call that later succeeds.
    /// </summary>
    public static bool BeginInitializeRubyIAP() {
        rubyIAP.Clear();
        if (!IsInitialized()) { // failsafe
            instance.InitializePurchasing();
        }
        return IsInitialized();
    }

    public static void InitializeRubyIAP(RubyIAP rubyIAP, string productId) {
        if (IsInitialized()) {
            var product = m_StoreController.products.WithID(productId);
            // A product that is missing or not available is only logged; the item is not
            // registered, so it never receives purchase events.
            if (product != null && product.availableToPurchase) {
                rubyIAP.SetProduct(product);
                StoreIAP.rubyIAP.Add(rubyIAP);
            } else {
                Debug.Log("InitializeProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        } else {
            Debug.Log("InitializeProductID FAIL. Not initialized.");
        }
    }

    public void InitializePurchasing() {
        // The controller is static, so once any instance has initialized, later instances skip
        // building a configuration.
        if (IsInitialized()) {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach(var obj in directory.rubyPurchase) {
            builder.AddProduct(obj.productID, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// The first item whose ProcessPurchase returns true ends the search. Complete is returned
    /// whether or not any item handled the purchase, so the store treats the transaction as
    /// finished either way.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        foreach (var IAP in rubyIAP) {
            if (IAP.ProcessPurchase(args))
                break;
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// True only after OnInitialized has stored both the controller and the extension provider.
    /// </summary>
    private static bool IsInitialized() {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public static void BuyProductID(string productId) {
        if (IsInitialized()) {
            var product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            } else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        } else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases() {
        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // Restore goes through the Apple extension; on any other platform it only logs the current
        // platform.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        } else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}

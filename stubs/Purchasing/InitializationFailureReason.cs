// Stands in for Unity IAP's InitializationFailureReason (the stand-in's initialisation never fails).
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }
}

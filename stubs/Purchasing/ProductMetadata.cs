// Stands in for Unity IAP's ProductMetadata: the store's price, unknown here (zero, no currency).
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public decimal localizedPrice { get; }
        public string isoCurrencyCode { get; }

        public ProductMetadata(decimal localizedPrice, string isoCurrencyCode)
        {
            this.localizedPrice = localizedPrice;
            this.isoCurrencyCode = isoCurrencyCode;
        }
    }
}

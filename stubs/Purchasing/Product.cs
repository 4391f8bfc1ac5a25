// Stands in for Unity IAP's Product: a product the store knows, with no price known.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(0m, "");
            availableToPurchase = true;
        }
    }
}

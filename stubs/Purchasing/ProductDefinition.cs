// Stands in for Unity IAP's ProductDefinition: a product's ids.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }

        public ProductDefinition(string id)
        {
            this.id = id;
            storeSpecificId = id;
        }
    }
}

/*
 * A store slot selling rubies for real money. SetContent fills the slot from a content asset and
 * registers its product with StoreIAP. SetProduct shows the store's localized price and currency
 * code, Purchase starts the buy, and ProcessPurchase grants rubies only for this slot's product
 * id. A grant adds rubies, saves resources and plays the purchase animation a frame later.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;

public class RubyIAP : ResourceStorePurchase
{
    private RubyPurchaseContent content;
    [SerializeField] private TextMeshProUGUI currencyText;

    public void SetContent(RubyPurchaseContent content)
    {
        purchaseType = Resource.RUBY;
        this.content = content;
        iconImage.sprite = content.icon;
        descText.text = content.desc;
        SetValue(content.resource);
        purchaseAnimCount = content.purchaseAnimCount;
        StoreIAP.InitializeRubyIAP(this, content.productID);
    }

    public void SetProduct(Product product)
    {
        // Two decimals with group separators in the current culture, e.g. 1234.5 shows as 1,234.50
        // under en-US.
        costText.text = product.metadata.localizedPrice.ToString("N2");
        currencyText.text = product.metadata.isoCurrencyCode;
    }

    public bool ProcessPurchase(PurchaseEventArgs args)
    {
        // Exact, case-sensitive id match; any other product returns false and grants nothing here.
        if (string.Equals(args.purchasedProduct.definition.id, content.productID, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            OnPurchase();
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void Purchase()
    {
        StoreIAP.BuyProductID(content.productID);
    }

    private IEnumerator DoPurchaseAnim()
    {
        yield return null;
        reBar.PurchaseAnim(transform.position, purchaseAnimCount);
    }

    protected override void OnPurchase()
    {
        Shop.AddRuby(content.resource);
        GameData.resource.Save();
        StartCoroutine(DoPurchaseAnim());
    }
}

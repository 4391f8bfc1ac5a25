/*
 * Plain serializable records for store offers, plus a holder for each category's UI object and
 * offer array. Each array starts with one slot.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class RubyPurchaseContent
{
    /// <summary>
    /// Only ruby offers carry a store product ID and a fractional cost.
    /// </summary>
    public string productID;
    public float cost;
    public int resource;
    public int purchaseAnimCount;
    public Sprite icon;
    public string desc;
}

[System.Serializable]
public class ResourcePurchaseContent
{
    public int cost;
    public int resource;
    public int purchaseAnimCount;
    public Sprite icon;
    public string desc;
}

[System.Serializable]
public class ScaledResourcePurchaseContent
{
    public int cost;
    /// <summary>
    /// The amount granted comes from an equation rather than a fixed number.
    /// </summary>
    public SimpleEquation scaledResource;
    public int purchaseAnimCount;
    public Sprite icon;
    public string desc;
}

[System.Serializable]
public class RarityPurchaseContent
{
    /// <summary>
    /// Grants an item of the given rarity for the cost, rather than a resource amount.
    /// </summary>
    public int cost;
    public RARITY rarity;
}

public class StoreDirectory : MonoBehaviour
{
    public GameObject rubyPurchaseUI;
    public GameObject goldPurchaseUI;
    public GameObject cratePurchaseUI;
    public GameObject ticketPurchaseUI;
    public GameObject elixirPurchaseUI;
    public GameObject weaponPurchaseUI;
    public GameObject heroPurchaseUI;
    /// <summary>
    /// Gold and elixir offers scale by equation, crates and tickets are fixed amounts, and weapons
    /// and heroes are chosen by rarity.
    /// </summary>
    public RubyPurchaseContent[] rubyPurchase = new RubyPurchaseContent[1];
    public ScaledResourcePurchaseContent[] goldPurchase = new ScaledResourcePurchaseContent[1];
    public ResourcePurchaseContent[] cratePurchase = new ResourcePurchaseContent[1];
    public RarityPurchaseContent[] weaponPurchase = new RarityPurchaseContent[1];
    public ResourcePurchaseContent[] ticketPurchase = new ResourcePurchaseContent[1];
    public RarityPurchaseContent[] heroPurchase = new RarityPurchaseContent[1];
    public ScaledResourcePurchaseContent[] elixirPurchase = new ScaledResourcePurchaseContent[1];
}

/*
 * Base class for a store item. It shows an icon and an integer cost, and Purchase opens the shared
 * purchase popup with a confirmation prompt built from GetValueString. Subclasses supply the value
 * text and the OnPurchase action the popup calls back.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class StorePurchase : MonoBehaviour
{
    [SerializeField]
    protected Image iconImage;
    [SerializeField]
    protected TextMeshProUGUI costText;
    private PurchasePopup purchasePopup;
    protected int cost;


    public void SetPurchasePopup(PurchasePopup purchasePopup)
    {
        this.purchasePopup = purchasePopup;
    }

    protected void SetCost(int cost)
    {
        this.cost = cost;
        costText.text = cost.ToString();
    }

    protected virtual string GetValueString()
    {
        return string.Empty;
    }

    /// <summary>
    /// SetPurchasePopup must run first. The cost passed here is whatever was last set through
    /// SetCost, and with the base GetValueString the prompt reads "Purchase ?".
    /// </summary>
    public virtual void Purchase()
    {
        purchasePopup.SetPurchasePopup("Confirm Purchase", "Purchase " + GetValueString() + "?", cost, OnPurchase);
    }

    protected virtual void OnPurchase()
    {

    }
}

using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Shows a ruby purchase confirmation. SetPurchasePopup fills the text, colours the cost red when
/// rubies are short, keeps a single purchase callback and enables the canvas. OnPurchase rechecks
/// the balance when confirmed, runs the callback or onPurchaseFail, then clears the callback and
/// hides the canvas.
/// </summary>
public class PurchasePopup : MonoBehaviour
{
    [SerializeField] private CanvasEvents canvasEvent;
    [SerializeField] private TextMeshProUGUI headerText;
    [SerializeField] private Text descText;
    [SerializeField] private Text costText;
    [SerializeField] private UnityEvent onPurchaseFail;
    private UnityEvent onPurchase = new UnityEvent();

    int cost;

    public void SetPurchasePopup(string header, string desc, int cost, UnityAction onPurchase)
    {
        headerText.text = header;
        descText.text = desc;
        this.cost = cost;
        // Only the latest callback is kept, so reopening the popup never also runs an earlier
        // purchase.
        this.onPurchase.RemoveAllListeners();
        this.onPurchase.AddListener(onPurchase);
        costText.text = cost.ToString();
        if (GameData.resource.data.ruby >= cost) costText.color = Color.white;
        else costText.color = Color.red;
        canvasEvent.Enable();
    }

    public void OnPurchase()
    {
        // No rubies are deducted here; any deduction is up to the callback.
        if (GameData.resource.data.ruby >= cost) onPurchase.Invoke();
        else onPurchaseFail.Invoke();
        onPurchase.RemoveAllListeners();
        canvasEvent.Disable();
    }

}

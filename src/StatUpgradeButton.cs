/*
 * Binds the row's click to an upgrade callback for its stat, and refreshes the cost, the maxed
 * marker and clickability from the stat row and the current gold.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Upgrade button of one stat row; it is the only check of cap, lock and gold before an upgrade.
/// </summary>
public class StatUpgradeButton : MonoBehaviour
{
    [SerializeField]
    private Button button;
    [SerializeField]
    private GameObject coinImage;
    [SerializeField]
    private TextMeshProUGUI costText;
    [SerializeField]
    private GameObject maxedGo;

    public void SetOnUpgrade(STAT id, UnityAction<STAT> onUpgrade)
    {
        // Clearing first lets the row be rebound without one click firing several upgrades.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => onUpgrade(id));
    }

    public void UpdateButton(StatUI stat)
    {
        if (stat.IsMaxed())
        {
            coinImage.SetActive(false);
            maxedGo.SetActive(true);
            button.interactable = false;
        }
        else
        {
            coinImage.SetActive(true);
            maxedGo.SetActive(false);
            int cost = stat.GetCost();
            costText.text = cost.ToString();
            bool affordable = GameData.resource.data.gold >= cost;
            costText.color = affordable ? Color.white : Color.red;
            // Gold alone sets the cost colour, so a locked stat the player can afford shows white
            // but stays unclickable.
            button.interactable = affordable && stat.IsUnlocked();
        }
    }
}

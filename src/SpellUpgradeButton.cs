/*
 * Drives a spell's upgrade button. SetSpell records whether the spell can be unlocked and whether
 * it is maxed, then shows either the maxed marker or the gold cost. Refresh enables the button and
 * turns the cost text white when the player has enough gold, and disables the button and turns the
 * text red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SpellUpgradeButton : MonoBehaviour
{
    private Button button;
    [SerializeField]
    private GameObject coinImage;
    [SerializeField]
    private TextMeshProUGUI costText;
    [SerializeField]
    private GameObject maxedGo;
    /// <summary>
    /// These values are cached by SetSpell and reused by Refresh, so Refresh reflects the spell
    /// state from the last SetSpell call.
    /// </summary>
    private bool unlocked, maxed;
    private int currentCost;


    void Awake()
    {
        button = this.GetComponent<Button>();
    }

    public void SetSpell(SpellUI spellUI)
    {
        unlocked = spellUI.CanBeUnlocked();
        maxed = spellUI.IsMaxed();
        // A maxed spell gets a permanently disabled button, and Refresh never re-enables it.
        if (maxed)
        {
            coinImage.SetActive(false);
            maxedGo.SetActive(true);
            button.interactable = false;
        }
        else
        {
            coinImage.SetActive(true);
            maxedGo.SetActive(false);
            currentCost = spellUI.GetCost();
            costText.text = currentCost.ToString();
            Refresh();
        }
    }

    /// <summary>
    /// Leaves the button unchanged when the spell cannot be unlocked yet or is maxed. For example,
    /// with a cost of 100, having 100 gold enables the button and having 99 disables it.
    /// </summary>
    public void Refresh()
    {
        if (unlocked && !maxed)
        {
            if (GameData.resource.data.gold >= currentCost)
            {
                button.interactable = true;
                costText.color = Color.white;
            }
            else
            {
                button.interactable = false;
                costText.color = Color.red;
            }
        }
    }

    public bool IsInteractable()
    {
        return button.interactable;
    }
}

/*
 * Shows an elixir price on a button and charges it. SetCost stores and displays the price.
 * UpdateButton turns the price red and disables the button when elixir runs short. OnPurchase
 * spends elixir and saves only when the player can afford it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DiscoverSkillButton : MonoBehaviour
{
    [SerializeField]
    private Button button;
    [SerializeField]
    private TextMeshProUGUI costText;

    private int cost;

    public void SetCost(int cost)
    {
        this.cost = cost;
        costText.text = cost.ToString();
    }

    public bool OnPurchase()
    {
        // A balance equal to the cost is enough; otherwise nothing is spent and false goes back to
        // the caller.
        if (GameData.resource.data.elixir >= cost)
        {
            Shop.SpendElixir(cost);
            GameData.resource.Save();
            return true;
        }
        return false;
    }

    public void UpdateButton()
    {
        if (GameData.resource.data.elixir >= cost)
        {
            costText.color = Color.white;
            button.interactable = true;
        }
        else
        {
            costText.color = Color.red;
            button.interactable = false;
        }
    }
}

/*
 * Drives one row of the skill list, showing the icon, name, value and level of a SkillContent and
 * SkillData pair, the price of the next upgrade and a reroll button. Load must be called before
 * the other methods because they read content and data. Upgrade spends elixir, raises the level on
 * the shared SkillData in place, saves resources and skills, and then invokes onUpgrade so the
 * owner can refresh every button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class SkillUI : MonoBehaviour
{
    [SerializeField] private Image iconImage;
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI valueText;
    [SerializeField] private TextMeshProUGUI levelText;
    [SerializeField] private GameObject elixirGo;
    [SerializeField] private GameObject maxGo;
    [SerializeField] private TextMeshProUGUI costText;
    [SerializeField] private Button rerollButton;
    [SerializeField] private Button upgradeButton;

    private SkillContent content;
    private SkillData data;
    private UnityAction onUpgrade;
    /// <summary>
    /// Elixir price of the next upgrade, taken from content.cost at the current level.
    /// </summary>
    private int cost;

    public SKILL id
    {
        get { return content.id; }
    }

    /// <summary>
    /// Every value is read from data.level, so callers change data first. The cost at level L pays
    /// for L to L+1, so a skill at level 3 has paid cost(1) + cost(2), which is what SkillTab
    /// refunds.
    /// </summary>
    public void SetLevel(int level)
    {
        valueText.text = content.value.GetString(data.level);
        levelText.text = "Lv. " + data.level.ToString();

        cost = (int)content.cost.GetValue(data.level);
        costText.text = cost.ToString();

        UpdateUpgradeButton();
    }

    public void Load(SkillContent content, SkillData data, UnityAction onUpgrade, UnityAction<SKILL> onReroll)
    {
        this.content = content;
        this.data = data;
        this.onUpgrade = onUpgrade;
        // A reloaded row drops the listener for the skill it showed before.
        rerollButton.onClick.RemoveAllListeners();
        rerollButton.onClick.AddListener(() => { onReroll.Invoke(content.id); });

        iconImage.sprite = content.icon; 
        titleText.text = content.name;
        SetLevel(data.level);
    }

    public void UpdateUpgradeButton()
    {
        // A levelCap of 0 means no cap; with a cap of 5, level 5 shows the max marker and disables
        // the button.
        if (content.levelCap > 0 && data.level >= content.levelCap)
        {
            maxGo.SetActive(true);
            elixirGo.SetActive(false);
            upgradeButton.interactable = false;
        }
        else
        {
            maxGo.SetActive(false);
            elixirGo.SetActive(true);
            if (GameData.resource.data.elixir >= cost)
            {
                upgradeButton.interactable = true;
                costText.color = Color.white;
            }
            else
            {
                upgradeButton.interactable = false;
                costText.color = Color.red;
            }
        }
    }

    public void Upgrade()
    {
        // Uses the same cap rule; affordability is not checked here and relies on
        // UpdateUpgradeButton having disabled the button.
        if (content.levelCap == 0 || data.level < content.levelCap)
        {
            Shop.SpendElixir(cost);
            GameData.resource.Save();

            // Pre-increment raises the saved level before SetLevel, so the row shows the next
            // price.
            SetLevel(++data.level);
            GameData.skill.Save();
            onUpgrade.Invoke();
        }
    }
}

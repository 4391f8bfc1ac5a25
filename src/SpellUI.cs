/*
 * Shows one spell entry in the spell list and reads its state from a SpellContent and the saved
 * SpellData. SetSpell has to run first, because it stores the content and data that every property
 * and check reads, wires the upgrade button to report this spell's id, and calls UpdateUI.
 * UpdateUI recalculates the stats and cost for the current level, updates the rank pips, cost,
 * cooldown, lock state and description, and then passes this entry to the upgrade button. Pointer
 * presses are forwarded to a callback supplied by the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;

public class SpellUI : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    private GameObject lockGo;
    [SerializeField]
    protected Image icon;
    [SerializeField]
    private Transform rank;
    [SerializeField]
    private TextMeshProUGUI nameText, descText;
    private string cost, upgradedCost, desc, upgradedDesc;
    [SerializeField]
    private TextMeshProUGUI costText, cooldownText;
    [SerializeField]
    private SpellUpgradeButton upgradeButton;
    [SerializeField]
    private EaseOutBackScale descLerp, costLerp;
    private SpellDirectory dir;
    private SpellContent spell;
    private SpellData data;
    public string spellName { get { return spell.spellName; } }
    public string description { get { return spell.description; } }
    public SPELL id { get { return spell.id; } }
    public List<UpgradableAttribute> statList { get { return spell.statList; } }
    /// <summary>
    /// The level comes from saved data on every read, and 0 means the spell is still locked.
    /// </summary>
    public int level { get { return data.GetSpellLevel(id); } }
    public int tier { get { return spell.tier; } }
    public Sprite sprite { get { return spell.GetComponent<Image>().sprite; } }
    /// <summary>
    /// A spell raises a notification only while it is locked but the current stage already allows
    /// unlocking it.
    /// </summary>
    public bool ShouldNotify()
    {
        return !IsUnlocked() && CanBeUnlocked();
    }
    public int GetCost()
    {
        // Truncates the cost value that was last calculated. UpdateUI recalculates it for the
        // current level before the upgrade button reads it.
        return (int)spell.cost.value;
    }
    public bool IsUnlocked()
    {
        return level > 0;
    }
    public bool CanBeAfforded()
    {
        return GameData.resource.data.gold >= GetCost();
    }
    public bool CanBeUnlocked()
    {
        return GameData.resource.data.stage >= spell.stageUnlock;
    }
    public bool IsMaxed()
    {
        return level >= spell.maxLevel;
    }
    public void UpdateUI()
    {
        // Recomputes every stat and the gold cost for the current level before they are read
        // below.
        foreach (var stat in spell.statList)
            stat.statValue.CalculateValue(level);

        spell.cost.CalculateValue(level);
        // Each rank child stands for one level. For example, at level 2 children 0 and 1 are
        // active and the rest are hidden.
        for (int i = 0; i < rank.childCount; i++)
            rank.GetChild(i).gameObject.SetActive(i < level);

        if (spell.GetStat("mana_cost") != null)
        {
            // A locked spell shows its level-1 mana cost, and only unlocked spells get an upgraded
            // cost for level + 1.
            if (level > 0)
            {
                cost = spell.GetStat("mana_cost").GetString() + " Mana";
                upgradedCost = spell.GetStat("mana_cost").GetString(level + 1) + " Mana";
            }
            else
                cost = spell.GetStat("mana_cost").GetString(1) + " Mana";

            costText.text = cost;
        }

        if (spell.GetStat("cooldown") != null)
        {
            if (level > 0)
                cooldownText.text = spell.GetStat("cooldown").GetString() + " Cooldown";
            else
                cooldownText.text = spell.GetStat("cooldown").GetString(1) + " Cooldown";
        }

        if (IsUnlocked())
        {
            icon.color = Color.white;
            lockGo.SetActive(false);
            GetComponent<Button>().interactable = true;
        }
        else
        {
            icon.color = Color.gray;
            lockGo.SetActive(true);
            GetComponent<Button>().interactable = false;
        }

        // Mathf.Max keeps a locked spell at level 1, so it describes what unlocking gives. The
        // upgraded text is only built once the spell is unlocked.
        desc = spell.GetDescriptionParsed(Mathf.Max(1, level));
        if (level > 0)
            upgradedDesc = spell.GetDescriptionParsed(level + 1);
        descText.text = desc;

        upgradeButton.SetSpell(this);
    }

    /// <summary>
    /// Shows the next-level text only for unlocked spells that are not maxed. The cost line is
    /// swapped and animated only when the next level's mana string differs from the current one.
    /// </summary>
    public void ShowUpgradedDesc()
    {
        if (level > 0 && !IsMaxed())
        {
            descText.text = "<i>" + upgradedDesc + "</i>";
            descLerp.OnLerp();

            if (cost != upgradedCost)
            {
                costText.text = "<i>" + upgradedCost + "</i>";
                costLerp.OnLerp();
            }
        }
    }

    public void ShowNormalDesc()
    {
        descText.text = desc;
        costText.text = cost;
    }

    public void RefreshUpgradeButton()
    {
        upgradeButton.Refresh();
    }

    public void SetSpell(SpellContent spell, SpellDirectory dir, SpellData data, UnityAction<SPELL> upgradeSpell)
    {
        this.dir = dir;
        this.spell = spell;
        this.data = data;
        nameText.text = spellName;
        icon.sprite = sprite;
        // The lambda captures this entry, so a click reports the id of the spell held at the time
        // of the click.
        upgradeButton.GetComponent<Button>().onClick.AddListener(() => upgradeSpell(id));
        UpdateUI();
    }

    /// <summary>
    /// Stays null until CreateEventTriggers runs, and presses before that are ignored.
    /// </summary>
    private UnityAction<PointerEventData> PointerDown;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (PointerDown != null)
            PointerDown(eventData);
    }
    public void CreateEventTriggers(UnityAction<PointerEventData> OnSpellDown)
    {
        PointerDown = OnSpellDown;
    }

    /// <summary>
    /// Spending gold on one spell can change what the others can afford, so every other entry
    /// re-checks its button.
    /// </summary>
    public void OnSpellUpgraded(SpellUI upgradedSpell)
    {
        if (this != upgradedSpell)
            upgradeButton.Refresh();
    }
}

/*
 * Drives one HUD button for one spell. The manager sets the prefab, cooldown reduction and stats
 * before Start, and Start gets the spell from SpellManager.AddSpell and fills in its icon and
 * cost. Update mirrors the spell's mana state, cooldown fill and remaining time each frame, and
 * pointer events are forwarded to the spell.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SpellHUD : MonoBehaviour
{
    [SerializeField] private GameObject spellPrefab;
    private Spell spell;
    private float cooldownReduction;

    [SerializeField] private Image cooldownVisual;
    [SerializeField] private TextMeshProUGUI cooldownText;
    [SerializeField] private GameObject oomOverlay;
    [SerializeField] private Image spellIcon;
    [SerializeField] private TextMeshProUGUI manaCostText;

    private SpellStatsheet stats;

    /// <summary>
    /// Toggling the HUD toggles the spell component, so the spell's cooldown Update does not run
    /// while the HUD is disabled.
    /// </summary>
    private void OnEnable()
    {
        if (spell != null)
        {
            spell.enabled = true;
        }
    }

    private void OnDisable()
    {
        if (spell != null)
        {
            spell.enabled = false;
        }
    }

    public void PutOnCooldown(float cooldownScale)
    {
        if (spell != null)
        {
            spell.PutOnCooldown(cooldownScale);
        }
    }

    /// <summary>
    /// Uses the same scale as a cast, so it applies the reduced cooldown.
    /// </summary>
    public void PutOnCooldown()
    {
        PutOnCooldown(1 - cooldownReduction);
    }

    /// <summary>
    /// Must be called before Start, which reads these fields.
    /// </summary>
    public void SetSpellHUD(GameObject spellPrefab, float cooldownReduction)
    {
        this.spellPrefab = spellPrefab;
        this.cooldownReduction = cooldownReduction;
    }

    public void SetStats(SpellStatsheet stats)
    {
        this.stats = stats;
    }

    private void Start()
    {
        spell = SpellManager.AddSpell(spellPrefab);
        spell.SetStats(stats);
        spell.SetCooldownReduction(cooldownReduction);
        spellIcon.sprite = spell.GetIcon();
        manaCostText.text = spell.GetCost().ToString();
    }

    private void Update()
    {
        oomOverlay.SetActive(!spell.HasEnoughMana());
        // The fill is full right after a cast and empty when the spell is ready.
        cooldownVisual.fillAmount = 1 - spell.GetCooldownPercentage();
        cooldownText.gameObject.SetActive(spell.IsOnCooldown());
        // Shows one decimal place, for example 2.3.
        cooldownText.text = spell.GetCooldownTimeLeft().ToString("F1");
    }

    public void OnPointerDown()
    {
        spell.OnPointerDownHUD();
    }

    public void OnPointerEnter()
    {
        spell.OnPointerEnterHUD();
    }

    public void OnPointerExit()
    {
        spell.OnPointerExitHUD();
    }
}

/*
 * Builds and manages the spell shop list, which is split into three tier pages. AddSpellUI
 * instantiates one SpellUI per spell id into the Content column for that spell's tier, stacks the
 * entries vertically and counts the notifications for each tier and in total. The tier buttons
 * switch which page's canvas is enabled, and OnSpellUpgraded and OnResetSpells keep the
 * notification bubbles and per-spell buttons in step with the saved data. Unless showAllSpells is
 * set, spells and tier pages the player cannot unlock yet are hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SpellUIList : MonoBehaviour
{
    [SerializeField]
    private bool showAllSpells;

    /// <summary>
    /// Holds one entry per tier, indexed by tier - 1. Content, tierButton, scrollRect and tierNotif
    /// must line up index for index.
    /// </summary>
    [SerializeField]
    private RectTransform[] Content = new RectTransform[3];
    [SerializeField]
    private Button[] tierButton = new Button[3];
    [SerializeField]
    private Canvas[] scrollRect = new Canvas[3];
    /// <summary>
    /// initialAdvance is the top padding of each column, and advance is the height added for each
    /// spell entry.
    /// </summary>
    [SerializeField]
    private float initialAdvance = 8f;
    [SerializeField]
    private float advance = 110f;

    [SerializeField]
    private NotificationBubble[] tierNotif = new NotificationBubble[3];

    [SerializeField]
    private GameObject SpellUIPrefab;
    private Sprite tierButtonSprite;
    [SerializeField]
    private Sprite tierButtonSelectedSprite;

    /// <summary>
    /// Keyed by spell id, so each id can be added only once, since Dictionary.Add throws on a
    /// duplicate.
    /// </summary>
    private Dictionary<SPELL, SpellUI> spellUI = new Dictionary<SPELL, SpellUI>();

    [SerializeField]
    private NotificationBubble notif;

    public void SetScroll(int i, bool scroll)
    {
    }

    public SpellUI Get(int id)
    { return spellUI[(SPELL)id]; }

    public SpellUI Get(SPELL id)
    { return spellUI[id]; }

    /// <summary>
    /// Reaching level 1 means the spell was just unlocked, so its pending notification is removed
    /// from the global bubble and from its tier's bubble.
    /// </summary>
    public void OnSpellUpgraded(SpellUI upgradedSpell)
    {
        if (upgradedSpell.level == 1)
        {
            notif.SubtractNotificationCount();
            tierNotif[upgradedSpell.tier - 1].SubtractNotificationCount();
        }

        foreach (KeyValuePair<SPELL, SpellUI> spell in spellUI)
            spell.Value.OnSpellUpgraded(upgradedSpell);
    }

    public bool IsShowingTier(int tier)
    {
        return this.scrollRect[tier].enabled;
    }

    /// <summary>
    /// Exactly one tier page is active at a time. The selected button shows the selected sprite and
    /// is disabled so it cannot be pressed again.
    /// </summary>
    public void OnTierButton(int tier)
    {
        for (int i = 0; i < scrollRect.Length; i++)
        {
            if (i == tier)
            {
                tierButton[i].GetComponent<Image>().sprite = tierButtonSelectedSprite;
                tierButton[i].interactable = false;
                scrollRect[i].enabled = true;
            }
            else
            {
                tierButton[i].GetComponent<Image>().sprite = tierButtonSprite;
                tierButton[i].interactable = true;
                scrollRect[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Recounts the notifications from scratch after a reset. It zeroes the tier bubbles first and
    /// then adds one for each spell that should notify.
    /// </summary>
    public void OnResetSpells()
    {
        foreach (var bubble in tierNotif)
            bubble.SetNotificationCount(0);

        int notifCount = 0;
        foreach (KeyValuePair<SPELL, SpellUI> spell in spellUI)
        {
            spell.Value.UpdateUI();
            if (spell.Value.ShouldNotify())
            {
                tierNotif[spell.Value.tier - 1].AddNotificationCount();
                notifCount++;
            }
            else
            {
                // Spells that should notify stay visible; the rest are visible only if the current
                // stage unlocks them.
                if(!showAllSpells)
                    spell.Value.gameObject.SetActive(spell.Value.CanBeUnlocked());
            }
        }
        notif.SetNotificationCount(notifCount);

        // After a reset, only the first tier page is offered, and the view returns to it.
        if (!showAllSpells)
        {
            tierButton[0].gameObject.SetActive(true);
            tierButton[1].gameObject.SetActive(false);
            tierButton[2].gameObject.SetActive(false);
        }
        OnTierButton(0);
    }

    public void UpdateUI()
    {
        foreach (KeyValuePair<SPELL, SpellUI> spell in spellUI)
            spell.Value.UpdateUI();
    }

    public void RefreshUpgradeButtons()
    {
        foreach (KeyValuePair<SPELL, SpellUI> spell in spellUI)
            spell.Value.RefreshUpgradeButton();
    }

    void Start()
    {
        // The unselected sprite must be captured before OnTierButton changes the first button to
        // the selected sprite. Otherwise the selected sprite would be stored as the normal one.
        tierButtonSprite = tierButton[0].GetComponent<Image>().sprite;
        OnTierButton(0);

        for(int i = 0; i < Content.Length; i++)
            Content[i].sizeDelta += new Vector2(0f, initialAdvance);
    }

    public void AddSpellUI(SpellDirectory dir, SpellData spellData, UnityAction<SPELL> UpgradeSpell, UnityAction<PointerEventData> OnSpellDown)
    {
        int notifCount = 0;
        // The nested loops visit ids 0 to 14 in the order 0,3,6,9,12, then 1,4,…,13, then
        // 2,5,…,14. Each spell's column still comes from its own tier, not from the loop row.
        for (int row = 0; row < 3; row++)
        {
            for (int col = row; col < 15; col += 3)
            {
                var spell = Add((SPELL)col, dir.Get(col).content, dir, spellData, UpgradeSpell);
                spell.CreateEventTriggers(OnSpellDown);
                if (spell.ShouldNotify())
                {
                    tierNotif[spell.tier - 1].AddNotificationCount();
                    notifCount++;
                }

                else if (!showAllSpells)
                    spell.gameObject.SetActive(spell.CanBeUnlocked());
            }
        }
        notif.SetNotificationCount(notifCount);

        if (!showAllSpells)
        {
            tierButton[0].gameObject.SetActive(true);
            // The tier 2 and tier 3 pages are shown only once Fireball or Fireblast can be
            // unlocked.
            tierButton[1].gameObject.SetActive(Get(SPELL.Fireball).CanBeUnlocked());
            tierButton[2].gameObject.SetActive(Get(SPELL.Fireblast).CanBeUnlocked());
        }
    }

    private SpellUI Add(SPELL id, SpellContent spell, SpellDirectory dir, SpellData data, UnityAction<SPELL> upgradeSpell)
    {
        RectTransform Content = this.Content[spell.tier - 1];
        GameObject spawnedSpell = Instantiate(SpellUIPrefab);

        // The y position is -initialAdvance - childCount × advance. With the defaults, the third
        // entry in a column (childCount 2) sits at -8 - 220 = -228. SetParent with false keeps
        // this as the local position under the column.
        spawnedSpell.transform.localPosition = new Vector3(0f, -initialAdvance + Content.childCount * -advance, 0);
        spawnedSpell.transform.SetParent(Content.transform, false);
        spellUI.Add(id, spawnedSpell.GetComponent<SpellUI>());
        spellUI[id].SetSpell(spell, dir, data, upgradeSpell);
        // Each entry grows its column by one advance.
        Content.sizeDelta += new Vector2(0f, advance);
        return spellUI[id];
    }
}

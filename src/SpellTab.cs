/*
 * Runs the spell shop tab: spells are upgraded with gold, dragged into loadout slots and extra
 * slots are bought with rubies. LoadTab must run first; it caches saved data, builds the list,
 * queues unlock animations, fills the loadout from equippedSpells, locks slots past its count, and
 * wires the drag callbacks. Pressing a spell starts a hold timer; Update then moves the dragged
 * image and, on release, either unequips it over the cancel area or drops it into the hovered
 * slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Serializable, so the clips can be assigned inside SpellTab in the inspector.
/// </summary>
[System.Serializable]
public class SpellTabAudioClips
{
    public RandomAudioClip equipSpell;
    public AudioClip slotUnlock;
}

public class SpellTab : ShopTab
{
    private SpellDataManager spell;
    [SerializeField] private UnlockAnimQueue spellUnlock;
    [SerializeField] private SpellDirectory directory;
    [SerializeField] private SpellUIList spellList;

    [SerializeField] private SpellLoadoutManager spellLoadout;
    /// <summary>
    /// Ruby price of the next slot, indexed by the current slot count minus one.
    /// </summary>
    [SerializeField] private List<int> slotCost = new List<int>();
    [SerializeField] private Image draggedSpell;
    /// <summary>
    /// Drag state: draggedID is SPELL.Null and hoveredSlot is -1 when no drag or hover is active.
    /// </summary>
    private SPELL draggedID = SPELL.Null;
    private int hoveredSlot = -1;
    private bool dragging = false;
    [SerializeField] GameObject spellCancel;
    private bool cancelSpell = false;

    [SerializeField] private PurchasePopup purchasePopup;
    [SerializeField] AudioSource audioSource;
    [SerializeField] SpellTabAudioClips spellTabAudio = new SpellTabAudioClips();

    [SerializeField] private DragGesture dragGesture;
    [SerializeField] private SpellLockManager spellLock;
    [SerializeField] private float pressAndHoldTime = 1f;
    private Coroutine pressAndHold;

    public override void LoadTab()
    {
        base.LoadTab();

        spell = GameData.spell;
        // Initialize spell list
        spellList.AddSpellUI(directory, spell.data, UpgradeSpell, OnSpellDown);

        // Unlock queue from save
        for (int i = 0; i < 15; ++i)
        {
            for (int j = 0; j < 15; ++j)
            {
                // Maps list index j to a queue position: j = 4 gives 1.33 + 5 = 6. Indexes 0, 3,
                // 6, 9, 12 take positions 0 to 4, then 1, 4, 7, 10, 13 take 5 to 9, so unlock
                // animations queue in that order.
                int id = (int)(j / 3f + j % 3 * 5f);
                if (id == i)
                {
                    // Spell was just unlocked in a previous play session
                    if (!spell.data.spellUnlocked[j] && spellList.Get(j).CanBeUnlocked())
                    {
                        spellUnlock.QueueSpellAnim(spellList.Get(j));
                    }
                    break;
                }
            }
        }

        // Equip loadout spells from save and add drag and drop events
        for (int i = 0; i < spellLoadout.GetNumSlots(); ++i)
        {
            // The save holds one entry per unlocked slot; the remaining slots are shown locked and
            // empty.
            if (i < spell.data.equippedSpells.Count)
            {
                SPELL id = spell.data.equippedSpells[i];
                if (id < SPELL.Null)
                {
                    spellLoadout.SetSpell(i, id, directory.Get(id).content.GetComponent<Image>().sprite);
                }
                else
                {
                    spellLoadout.SetSpell(i, id, null);
                }
            }
            else
            {
                spellLoadout.SetSpell(i, SPELL.Null, null, true);
            }

        }
        spellLoadout.CreateEventTriggers(OnSpellBeginDrag, OnSpellLoadoutEnter, OnSpellLoadoutExit);

        dragGesture.gameObject.SetActive(true);
        // The drag gesture is enabled only while no spell is equipped.
        dragGesture.SetEnabled(spellLoadout.IsEmpty());

        spellLock.UpdateLocks();
    }

    public override void OnOpenTab()
    {
        base.OnOpenTab();

        spellList.RefreshUpgradeButtons();
        dragGesture.SetEnabled(spellLoadout.IsEmpty());
    }

    protected void OnResetSpells()
    {
        for (int i = 0; i < spellLoadout.GetNumSlots(); ++i)
        {
            if (i < GetNumSlots())
            {
                spellLoadout.SetSpell(i, spell.data.equippedSpells[i], directory.Get(i).content.GetComponent<Image>().sprite, i >= GetNumSlots());
            }
            else
            {
                spellLoadout.SetSpell(i, SPELL.Null, null, i >= GetNumSlots());
            }
        }
        spellList.OnResetSpells();

        spellLock.UpdateLocks();
    }

    public void SoftResetSpells()
    {
        spell.data.SoftReset();
        spell.Save();
        OnResetSpells();
    }

    public void ResetSpells()
    {
        spell.Reset();
        spell.Save();

        OnResetSpells();
    }

    private void Update()
    {
        if (dragging)
        {
            draggedSpell.transform.position = Input.mousePosition;
            if (Input.GetMouseButtonUp(0))
            {
                if (cancelSpell)
                {
                    OnCancelSpell();
                }
                else
                {
                    OnSpellEndDrag();
                }
            }
            else
            {
                // If mouse moves outside of window bounds then end drag
                Vector2 mousePos = Input.mousePosition;
                // The window edge itself counts as outside.
                if (mousePos.x <= 0 || mousePos.x >= Screen.width || mousePos.y <= 0 || mousePos.y >= Screen.height)
                {
                    EndDrag();
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A release without a drag cancels any pending press-and-hold.
            OnSpellMove();
        }
    }

    int GetNumSlots()
    {
        return spell.data.equippedSpells.Count;
    }

    void OnSpellLoadoutEnter(int slotNo)
    {
        if (dragging)
        {
            hoveredSlot = slotNo;
        }
    }

    void OnSpellLoadoutExit(int slotNo)
    {
        // A release on the way out drops the spell before hoveredSlot is cleared.
        if (dragging && Input.GetMouseButtonUp(0))
        {
            OnSpellEndDrag();
        }

        // Clears only a matching slot, so entering a new slot before leaving the old one keeps the
        // new hover.
        if (hoveredSlot == slotNo)
        {
            hoveredSlot = -1;
        }
    }

    public void OnSpellCancelEnter()
    {
        if (dragging)
        {
            draggedSpell.color = new Color(1f, 0.33f, 0.33f, draggedSpell.color.a);
            cancelSpell = true;
        }
    }

    public void OnSpellCancelExit()
    {
        if (dragging)
        {
            if (Input.GetMouseButtonUp(0))
            {
                OnCancelSpell();
            }
            else
            {
                draggedSpell.color = new Color(1f, 1f, 1f, draggedSpell.color.a);
                cancelSpell = false;
            }
        }
    }

    void OnCancelSpell()
    {
        draggedSpell.color = new Color(1f, 1f, 1f, draggedSpell.color.a);
        cancelSpell = false;

        UnequipSpell(draggedID);
        spell.Save();
        audioSource.PlayOneShot(spellTabAudio.equipSpell.GetAudioClip());

        EndDrag();
    }

    // Press and hold to drag behavior
    IEnumerator PressAndHold(PointerEventData eventData)
    {
        // With a zero or negative time there is no yield, so StartCoroutine runs the whole routine
        // at once and the drag begins inside OnSpellDown.
        if (pressAndHoldTime > 0)
        {
            yield return new WaitForSeconds(pressAndHoldTime);
        }
        OnSpellBeginDrag(eventData);
    }

    void OnSpellDown(PointerEventData eventData)
    {
        pressAndHold = StartCoroutine(PressAndHold(eventData));
    }

    public void OnSpellMove()
    {
        if (pressAndHold != null)
        {
            StopCoroutine(pressAndHold);
            pressAndHold = null;
        }
    }

    void BeginDrag(SPELL id)
    {
        if (id < SPELL.Null)
        {
            dragging = true;
            draggedSpell.gameObject.SetActive(true);
            draggedSpell.transform.position = Input.mousePosition;
            draggedID = id;
            draggedSpell.sprite = directory.Get(id).content.GetComponent<Image>().sprite;

            // Scrolls the list to the dragged spell's tier, which counts from 1.
            spellList.SetScroll(spellList.Get(draggedID).tier - 1, false);

            // The cancel area appears only for a spell that is already equipped.
            spellCancel.SetActive(GetSpellSlot(id) >= 0);
        }
    }

    public void OnSpellBeginDrag(BaseEventData baseEvent)
    {
        // Only learned list spells (level above 0) or loadout slots can start a drag.
        if (!dragging && baseEvent.selectedObject != null)
        {
            Button button = baseEvent.selectedObject.GetComponent<Button>();
            SpellUI content = button.GetComponent<SpellUI>();
            SpellLoadoutUI loadout = button.GetComponent<SpellLoadoutUI>();
            if (content && content.level > 0)
            {
                BeginDrag(content.id);
            }
            else if (loadout)
            {
                BeginDrag(loadout.id);
            }
        }
    }

    void EndDrag()
    {
        dragging = false;
        draggedSpell.gameObject.SetActive(false);
        draggedID = SPELL.Null;
        draggedSpell.sprite = null;
        spellCancel.SetActive(false);
    }

    public void OnSpellEndDrag(BaseEventData baseEvent = null)
    {
        if (dragging && draggedID < SPELL.Null && hoveredSlot >= 0 && !spellLoadout.Get(hoveredSlot).IsLocked())
        {
            int slot = GetSpellSlot(draggedID);

            // Switch existing spell position
            if (slot != -1)
            {
                EquipSpell(spellLoadout.Get(hoveredSlot).id, slot);
            }

            // Add to loadout
            EquipSpell(draggedID, hoveredSlot);
            spell.Save();
            audioSource.PlayOneShot(spellTabAudio.equipSpell.GetAudioClip());
            hoveredSlot = -1;
        }

        EndDrag();
    }

    void UnequipSpell(SPELL id)
    {
        if (id < SPELL.Null)
        {
            int slot = GetSpellSlot(id);
            if (slot >= 0)
            {
                // Passing SPELL.Null makes SetSpell ignore this sprite and draw an empty slot.
                spellLoadout.SetSpell(slot, SPELL.Null, directory.Get(id).content.GetComponent<Image>().sprite);
                spell.data.equippedSpells[slot] = SPELL.Null;
                dragGesture.SetEnabled(spellLoadout.IsEmpty());
            }
        }
    }

    void EquipSpell(SPELL id, int slot)
    {
        if (id < SPELL.Null)
        {
            spellLoadout.SetSpell(slot, id, directory.Get(id).content.GetComponent<Image>().sprite);
            dragGesture.SetEnabled(false);
        }
        else
        {
            spellLoadout.SetSpell(slot, SPELL.Null, null);
            dragGesture.SetEnabled(spellLoadout.IsEmpty());
        }
        // The slot must be below equippedSpells.Count.
        spell.data.equippedSpells[slot] = id;
    }

    int GetSpellSlot(SPELL id)
    {
        for (int i = 0; i < spell.data.equippedSpells.Count; ++i)
        {
            if (spell.data.equippedSpells[i] == id)
            {
                return i;
            }
        }

        return -1;
    }

    int GetSpellSlotCost()
    {
        // For example, 2 slots and three prices gives slotCost[1]; once past the list's end, a
        // slot costs 0.
        if (GetNumSlots() - 1 < slotCost.Count)
        {
            return slotCost[GetNumSlots() - 1];
        }

        return 0;
    }

    void OnPurchaseSpellSlot()
    {
        int rubyCost = GetSpellSlotCost();
        // Affordability is checked here because the popup only calls back on confirm.
        if (GameData.resource.data.ruby >= rubyCost)
        {
            // The new slot's index equals the count before Add, and passing false for locked
            // unlocks it.
            spellLoadout.SetSpell(spell.data.equippedSpells.Count, SPELL.Null, null);
            Shop.SpendRuby(rubyCost);
            GameData.resource.Save();
            spell.data.equippedSpells.Add(SPELL.Null);
            spell.Save();
            if (spellTabAudio.slotUnlock)
            {
                audioSource.PlayOneShot(spellTabAudio.slotUnlock);
            }
        }
    }

    public void PurchaseSpellSlot()
    {
        purchasePopup.SetPurchasePopup("Purchase Slot", "Unlock <b>Spell slot</b>?", GetSpellSlotCost(), OnPurchaseSpellSlot);
    }

    public void UpgradeSpell(SPELL id)
    {
        SpellUI content = spellList.Get(id);

        int cost = content.GetCost();
        Shop.SpendGold(cost);
        GameData.resource.Save();
        // spellList holds each spell's level by spell ID.
        spell.data.spellList[(int)id]++;

        content.UpdateUI();
        spell.Save();
        spellList.OnSpellUpgraded(content);
    }
}

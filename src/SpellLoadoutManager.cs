/*
 * Collects the loadout slot components under this object, gives each one its index, and answers
 * slot queries. SetSpell shows a spell icon in a slot, or a dimmed empty slot, and sets its lock
 * state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpellLoadoutManager : MonoBehaviour
{
    /// <summary>
    /// Replaced in Awake by the components found in hierarchy order; the first six are numbered
    /// with their index.
    /// </summary>
    SpellLoadoutUI[] spellLoadout = new SpellLoadoutUI[6];

    private void Awake()
    {
        this.spellLoadout = GetComponentsInChildren<SpellLoadoutUI>();
        for (int i = 0; i < 6; ++i)
        {
            spellLoadout[i].slotNo = i;
        }
    }
    public SpellLoadoutUI Get(int slot)
    {
        return spellLoadout[slot];
    }

    public int GetNumSlots()
    {
        return spellLoadout.Length;
    }

    /// <summary>
    /// Empty means every slot holds SPELL.Null.
    /// </summary>
    public bool IsEmpty()
    {
        for(int i = 0; i < spellLoadout.Length; ++i)
        {
            if (spellLoadout[i].id != SPELL.Null)
            {
                return false;
            }
        }

        return true;
    }

    public void CreateEventTriggers(UnityAction<BaseEventData> BeginDrag, UnityAction<int> OnEnter, UnityAction<int> OnExit)
    {
        for (int i = 0; i < spellLoadout.Length; ++i)
        {
            spellLoadout[i].CreateEventTriggers(BeginDrag, OnEnter, OnExit);
        }
    }

    public void SetSpell(int slot, SPELL id, Sprite sprite, bool locked = false)
    {
        spellLoadout[slot].id = id;
        spellLoadout[slot].SetLocked(locked);
        // SPELL.Null and any larger value count as no spell: the sprite argument is ignored and
        // the slot is drawn black at 35% alpha.
        if (id >= SPELL.Null)
        {
            spellLoadout[slot].GetComponent<Image>().sprite = null;
            spellLoadout[slot].GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.35f);
        }
        else
        {
            spellLoadout[slot].GetComponent<Image>().sprite = sprite;
            spellLoadout[slot].GetComponent<Image>().color = Color.white;
        }
    }
}

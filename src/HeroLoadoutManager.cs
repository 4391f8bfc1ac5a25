/*
 * Collects the loadout slot views found among its children, numbers them by position, and passes
 * lookups, emptiness checks, hero changes and callback setup on to them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class HeroLoadoutManager : MonoBehaviour
{
    private HeroLoadoutUI[] heroLoadout = new HeroLoadoutUI[HeroesData.NUM_SLOTS];
    
    private void Awake()
    {
        // The array is replaced by the children in hierarchy order, so slot i is the i-th
        // HeroLoadoutUI found; there must be at least NUM_SLOTS of them.
        heroLoadout = GetComponentsInChildren<HeroLoadoutUI>();
        
        for (int i = 0; i < HeroesData.NUM_SLOTS; i++)
        {
            heroLoadout[i].slotNo = i;
        }
    }

    public HeroLoadoutUI Get(int slot)
    {
        return heroLoadout[slot];
    }

    public int GetNumSlots()
    {
        return heroLoadout.Length;
    }
    
    /// <summary>
    /// Empty means no slot shows a hero; locked slots and unlocked empty slots both have id -1.
    /// </summary>
    public bool IsEmpty()
    {
        for (int i = 0; i < heroLoadout.Length; i++)
        {
            if (heroLoadout[i].id >= 0)
            {
                return false;
            }
        }

        return true;
    }

    public void CreateEventTriggers(UnityAction OnClick, UnityAction<BaseEventData> BeginDrag, UnityAction<int> OnEnter, UnityAction<int> OnExit)
    {
        for (int i = 0; i < heroLoadout.Length; i++)
        {
            heroLoadout[i].CreateEventTriggers(OnClick, BeginDrag, OnEnter, OnExit);
        }
    }

    /// <summary>
    /// locked defaults to false, so any call that leaves out the flag unlocks the slot.
    /// </summary>
    public void SetHero(int slot, HeroContent hero, bool locked = false)
    {
        heroLoadout[slot].SetHeroContent(hero);
        heroLoadout[slot].SetLocked(locked);
    }
}

/*
 * Tracks a batch of hero reveals on a grid. SetRevealCount resets the batch, SetHero fills slots,
 * each OnReveal shows the next slot, and GetHero returns the most recently revealed hero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroRevealOverview : MonoBehaviour
{
    public Canvas canvas = null;
    [SerializeField] private GridLayoutGroup grid = null;
    [SerializeField] private List<HeroReveal> revealList = new List<HeroReveal>();
    private int revealCount = 0;
    private int revealIndex = 0;

    public bool IsRevealBegin()
    {
        return (revealIndex == 0);
    }

    public bool IsRevealEnd()
    {
        return (revealIndex >= revealCount);
    }

    public void OnReveal()
    {
        if (revealIndex < revealCount)
        {
            revealList[revealIndex].OnReveal();
            ++revealIndex;
        }
    }

    public void SetRevealCount(int count)
    {
        revealIndex = 0;
        // The count is capped at the number of slots, and slots are shown only for batches of more
        // than one, so a single reveal hides them all.
        revealCount = Mathf.Min(count, revealList.Count);
        for (int i = 0; i < revealList.Count; ++i)
        {
            revealList[i].gameObject.SetActive(count > 1 && i < revealCount);
        }
        grid.enabled = true;
    }

    public void SetHero(int slot, HeroContent hero)
    {
        if (slot < revealList.Count)
        {
            revealList[slot].SetHeroContent(hero);
        }
    }

    public HeroContent GetHero()
    {
        // Reads the slot just before revealIndex, which is the one OnReveal last showed.
        if (revealIndex - 1 < revealList.Count)
        {
            return revealList[revealIndex - 1].GetHero();
        }
        return null;
    }
}

/*
 * Builds a grid of hero cards, four per row, keyed by hero id. Add creates a card in the next grid
 * slot and grows the content height. Sort reorders the parallel sortList by sortState and
 * sortOrder, then moves every card and sets its sibling index. Clear destroys all cards and
 * empties both collections.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroUIList : MonoBehaviour
{
    [SerializeField]
    private RectTransform Content;
    [SerializeField]
    private GameObject HeroUIPrefab;
    [SerializeField]
    private GameObject listParent;
    [SerializeField]
    private Vector2 advance = new Vector2(224, 292);
    [SerializeField]
    private Vector2 initialAdvance;
    [SerializeField]
    private float minimumRows = 3;

    /// <summary>
    /// heroUI gives lookup by id and sortList holds the same cards in display order, so the two
    /// must change together.
    /// </summary>
    private Dictionary<int, HeroUI> heroUI = new Dictionary<int, HeroUI>();
    private List<HeroUI> sortList = new List<HeroUI>();

    [HideInInspector]
    public SortState sortState;
    [HideInInspector]
    public SortOrder sortOrder;

    /// <summary>
    /// Throws KeyNotFoundException for an unknown id; check Contains first.
    /// </summary>
    public HeroUI Get(int id)
    {
        return heroUI[id];
    }

    public bool Contains(int id)
    {
        return heroUI.ContainsKey(id);
    }

    public bool IsEmpty()
    {
        return heroUI.Count == 0;
    }

    public HeroUI Add(int id, HeroContent hero, HeroData data)
    {
        var go = Object.Instantiate(HeroUIPrefab);
        // The slot comes from the count before this card is added: with 5 cards already present
        // and the default advance, the new card sits in column 1, row 1, at (224, -292).
        go.transform.localPosition = new Vector3(heroUI.Count % 4 * advance.x, heroUI.Count / 4 * -advance.y, 0);
        go.transform.SetParent(listParent.transform, false);
        // A duplicate id makes Dictionary.Add throw ArgumentException after the card object has
        // already been created.
        heroUI.Add(id, go.GetComponent<HeroUI>());
        heroUI[id].SetHero(hero, data);
        sortList.Add(heroUI[id]);

        // Height covers at least minimumRows rows: 13 cards give (13-1)/4+1 = 4 rows, so
        // initialAdvance.y + 4*292; 5 cards give 2 rows, which is raised to 3.
        Content.sizeDelta = new Vector2(Content.sizeDelta.x, initialAdvance.y + Mathf.Max(minimumRows, (heroUI.Count - 1) / 4 + 1) * advance.y);
        return heroUI[id];
    }

    public void Clear()
    {
        foreach (var hero in heroUI.Values)
        {
            Destroy(hero.gameObject);
        }
        heroUI.Clear();
        sortList.Clear();
    }

    private int CompareAlphabetically(HeroUI w1, HeroUI w2)
    {
        // Multiplying by (int)sortOrder flips the result whenever that value is negative.
        return w1.GetHeroName().CompareTo(w2.GetHeroName()) * (int)sortOrder;
    }

    private int CompareRarity(HeroUI w1, HeroUI w2)
    {
        // A lower rarity returns +sortOrder, so with a positive sortOrder higher rarity comes
        // first; ties always fall back to ascending name, whatever the sortOrder.
        if (w1.rarity < w2.rarity) return (int)sortOrder;
        if (w1.rarity > w2.rarity) return (-1) * (int)sortOrder;
        return w1.GetHeroName().CompareTo(w2.GetHeroName());
    }

    private int CompareDamage(HeroUI w1, HeroUI w2)
    {
        if (w1.GetHeroDamage() < w2.GetHeroDamage()) return (int)sortOrder;
        if (w1.GetHeroDamage() > w2.GetHeroDamage()) return (-1) * (int)sortOrder;
        return w1.GetHeroName().CompareTo(w2.GetHeroName());
    }

    private int CompareDPS(HeroUI w1, HeroUI w2)
    {
        if (w1.GetHeroDPS() < w2.GetHeroDPS()) return (int)sortOrder;
        if (w1.GetHeroDPS() > w2.GetHeroDPS()) return (-1) * (int)sortOrder;
        return w1.GetHeroName().CompareTo(w2.GetHeroName());
    }

    private System.Comparison<HeroUI> GetComparison()
    {
        switch (sortState)
        {
            case SortState.Alphabetical: return CompareAlphabetically;
            case SortState.Rarity: return CompareRarity;
            case SortState.Damage: return CompareDamage;
            case SortState.DPS: return CompareDPS;
        }
        // An unlisted sortState yields null, and List.Sort throws ArgumentNullException when given
        // a null Comparison.
        return null;
    }

    public void Sort()
    {
        sortList.Sort(GetComparison());
        UpdateSortList();
    }

    private void UpdateSortList()
    {
        for (int i = 0; i < sortList.Count; i++)
        {
            // Sibling index and position are both updated so the hierarchy order matches the grid
            // order.
            sortList[i].transform.SetSiblingIndex(i);
            sortList[i].transform.localPosition = new Vector3(i % 4 * advance.x, i / 4 * -advance.y, 0);
        }
    }
}

/*
 * Keeps the weapon entries of a list in two orders. weaponUI is in slot order, with each entry's
 * slot equal to its index, and sortList is in display order. Add places a new entry below the last
 * one, and Remove keeps slots matching indices. Sort reorders sortList with the comparison chosen
 * by sortState, then lays the entries out top to bottom.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponUIList : MonoBehaviour
{
    /// <summary>
    /// Indexed by slot; Get and Remove rely on this.
    /// </summary>
    private List<WeaponUI> weaponUI = new List<WeaponUI>();
    private List<WeaponUI> sortList = new List<WeaponUI>();

    [SerializeField] private float advance = 120;
    [SerializeField] private float initialAdvance = 2;
    [SerializeField] private Transform listParent;
    [SerializeField] private GameObject WeaponUIPrefab;
    [HideInInspector] public SortState sortState;
    [HideInInspector] public SortOrder sortOrder;

    public bool IsEmpty()
    {
        return weaponUI.Count == 0;
    }

    public WeaponUI Get(int id)
    {
        return weaponUI[id];
    }

    public WeaponUI Add(WeaponDirectory directory, WeaponData data)
    {
        GameObject obj = Instantiate(WeaponUIPrefab);
        // Set before parenting and kept by SetParent with false: with 3 entries, advance 120 and
        // initialAdvance 2, y is -362.
        obj.transform.localPosition = new Vector3(0, weaponUI.Count  * -advance - initialAdvance, 0);
        obj.transform.SetParent(listParent, false);
        WeaponUI UI = obj.GetComponent<WeaponUI>();
        // The slot passed in is the entry's index in weaponUI.
        UI.SetWeapon(weaponUI.Count, directory.Get(data.id), data);
        UI.SetWeaponNew(data.isNew);
        weaponUI.Add(UI);
        sortList.Add(UI);
        return UI;
    }

    public void Remove(int slot)
    {
        // Later entries move down one slot before the removal, so slots keep matching indices.
        for (int i = slot + 1; i < weaponUI.Count; i++)
        {
            weaponUI[i].SetSlot(weaponUI[i].GetSlot() - 1);
        }
        WeaponUI UI = weaponUI[slot];
        weaponUI.Remove(UI);
        sortList.Remove(UI);
        Destroy(UI.gameObject);
        // Re-sorting also repositions the remaining entries to close the gap.
        Sort();
    }

    public void Clear()
    {
        foreach (WeaponUI UI in weaponUI)
        {
            Destroy(UI.gameObject);
        }
        weaponUI.Clear();
        sortList.Clear();
    }

    private int CompareAlphabetically(WeaponUI w1, WeaponUI w2)
    {
        // The name order is multiplied by sortOrder's integer value, so a negative value reverses
        // it.
        return w1.GetWeaponName().CompareTo(w2.GetWeaponName()) * ((int)sortOrder);
    }

    private int CompareRecency(WeaponUI w1, WeaponUI w2)
    {
        // An older w1 returns sortOrder, so with a positive value newer weapons come first.
        if (w1.data.dateFound < w2.data.dateFound)
        {
            return (int)sortOrder;
        }
        else if (w1.data.dateFound > w2.data.dateFound)
        {
            return -1 * (int)sortOrder;
        }
        return w1.GetWeaponName().CompareTo(w2.GetWeaponName()); //Alphabetical if dates are the same
    }

    private int CompareRarity(WeaponUI w1, WeaponUI w2)
    {
        // With a positive sortOrder, higher rarities come first.
        if ((int)w1.rarity < (int)w2.rarity)
        {
            return (int)sortOrder;
        }
        else if ((int)w1.rarity > (int)w2.rarity)
        {
            return -1 * (int)sortOrder;
        }
        return w1.GetWeaponName().CompareTo(w2.GetWeaponName()); //Alphabetical if rarities are the same
    }

    private int CompareDPS(WeaponUI w1, WeaponUI w2)
    {
        // With a positive sortOrder, higher DPS comes first; ties fall back to name order, which
        // sortOrder does not affect.
        if (w1.GetWeaponDPS() < w2.GetWeaponDPS())
        {
            return (int)sortOrder;
        }
        else if (w1.GetWeaponDPS() > w2.GetWeaponDPS())
        {
            return -1 * (int)sortOrder;
        }
        return w1.GetWeaponName().CompareTo(w2.GetWeaponName()); //Alphabetical if DPS is the same
    }

    private System.Comparison<WeaponUI> GetComparison()
    {
        switch (sortState)
        {
            case SortState.Alphabetical:
                return CompareAlphabetically;
            case SortState.Recency:
                return CompareRecency;
            case SortState.Rarity:
                return CompareRarity;
            case SortState.DPS:
                return CompareDPS;
            default:
                return null;
        }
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
            // Sibling order and y position both follow display order.
            sortList[i].transform.SetSiblingIndex(i);
            sortList[i].transform.localPosition = new Vector3(0, i * -advance - initialAdvance, 0);
        }
    }
}

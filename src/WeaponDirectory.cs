/*
 * An asset that lists weapons by list position, with a price per rarity and an expansion cost.
 * Stat lookups pass through to each weapon's content.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "WeaponDirectory", menuName = "Directory/WeaponDirectory")]
public class WeaponDirectory : ScriptableObject
{
    [SerializeField]
    int expansionCost = 25;
    [SerializeField]
    int[] weaponPrice = new int[5];
    [SerializeField]
    List<WeaponContent> node = new List<WeaponContent>();

    public int GetExpansionCost()
    {
        return expansionCost;
    }

    public int GetPrice(RARITY rarity)
    {
        // One price per rarity, indexed by the integer of the RARITY value.
        return weaponPrice[(int)rarity];
    }

    public WeaponContent Get(int id) {
        return node[id];
    }

    public List<WeaponAttribute> GetStatList(int id) {
        return Get(id).statList;
    }

    public WeaponAttributeValue GetStat(int id, string statName) {
        // Returns null when the weapon has no stat with that code name.
        return Get(id).GetStat(statName);
    }
}

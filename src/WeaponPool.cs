/*
 * Picks a weapon id at random, either by rolling for a rarity or from the list of a given rarity.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[CreateAssetMenu(fileName = "WeaponPool", menuName = "Pool/WeaponPool")]
public class WeaponPool : ScriptableObject
{
    [SerializeField]
    float commonChance = 70, rareChance = 22, epicChance = 5, legendaryChance = 2;

    [SerializeField]
    List<WeaponContent> commonPool = new List<WeaponContent>();
    [SerializeField]
    List<WeaponContent> rarePool = new List<WeaponContent>();
    [SerializeField]
    List<WeaponContent> epicPool = new List<WeaponContent>();
    [SerializeField]
    List<WeaponContent> legendaryPool = new List<WeaponContent>();

    public int GetFromPool()
    {
        // The roll lies in 0 to 99, and the chances act as running thresholds. With the defaults,
        // common takes rolls below 70, rare 70 to 92, epic 92 to 97, and legendary whatever
        // remains.
        float randomize = Random.Range(0f, 99f);

        if (randomize < commonChance)
            return commonPool[Random.Range(0, commonPool.Count)].id;

        else if (randomize < rareChance + commonChance)
            return rarePool[Random.Range(0, rarePool.Count)].id;

        else if (randomize < epicChance + rareChance + commonChance)
            return epicPool[Random.Range(0, epicPool.Count)].id;

        return legendaryPool[Random.Range(0, legendaryPool.Count)].id;
    }

    /// <summary>
    /// Values not handled by a case fall back to the common list. An empty list for the chosen
    /// rarity throws, since index 0 is read from it.
    /// </summary>
    public int GetFromPool(RARITY rarity)
    {
        switch (rarity)
        {
            default:
                return commonPool[Random.Range(0, commonPool.Count)].id;

            case RARITY.Rare:
                return rarePool[Random.Range(0, rarePool.Count)].id;

            case RARITY.Epic:
                return epicPool[Random.Range(0, epicPool.Count)].id;

            case RARITY.Legendary:
                return legendaryPool[Random.Range(0, legendaryPool.Count)].id;
        }
    }
}

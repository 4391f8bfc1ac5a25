using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HeroPool : MonoBehaviour
{
    /// <summary>
    /// Percent weights checked cumulatively; legendaryChance is never read, since legendary simply
    /// takes whatever remains.
    /// </summary>
    [SerializeField]
    float commonChance = 70, rareChance = 23, epicChance = 5, legendaryChance = 2;

    [SerializeField]
    List<HeroContent> commonPool = new List<HeroContent>();
    [SerializeField]
    List<HeroContent> rarePool = new List<HeroContent>();
    [SerializeField]
    List<HeroContent> epicPool = new List<HeroContent>();
    [SerializeField]
    List<HeroContent> legendaryPool = new List<HeroContent>();

    /// <summary>
    /// The roll lies in 0 to 100, so with the defaults common covers 0-70, rare 70-93, epic 93-98
    /// and legendary 98-100. An empty pool for the chosen rarity throws.
    /// </summary>
    public int GetFromPool()
    {
        float randomize = Random.Range(0f, 100f);

        if (randomize < commonChance)
            return commonPool[Random.Range(0, commonPool.Count)].id;

        else if (randomize < rareChance + commonChance)
            return rarePool[Random.Range(0, rarePool.Count)].id;

        else if (randomize < epicChance + rareChance + commonChance)
            return epicPool[Random.Range(0, epicPool.Count)].id;

        return legendaryPool[Random.Range(0, legendaryPool.Count)].id;
    }

    /// <summary>
    /// This draws only from the exact rarity given; values not listed in the switch fall back to
    /// common.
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

/*
 * Holds one hero's id, rarity, description and upgradable stats, and looks its stats up by code
 * name. The level overloads build on that lookup and return a default when no stat matches.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class HeroContent : MonoBehaviour
{
    public int id;
    public RARITY rarity;

    [TextArea(15, 20)]
    public string description;
    public List<UpgradableAttribute> statList = new List<UpgradableAttribute>();
    public List<HeroTrait> traits = new List<HeroTrait>();

    public HeroContent()
    {
        // Seeds the list with two default stats, keyed damage and cooldown.
        UpgradableAttribute newStat = new UpgradableAttribute();
        newStat.statName = "Damage";
        newStat.statCodeName = "damage";
        statList.Add(newStat);

        UpgradableAttribute newerStat = new UpgradableAttribute();
        newerStat.statName = "Cooldown";
        newerStat.statCodeName = "cooldown";
        statList.Add(newerStat);
    }

    public UpgradableAttributeValue GetStat(string statName)
    {
        // A linear search that returns the first stat whose code name matches, or null when none
        // does.
        foreach (var i in statList)
        {
            if (i.statCodeName == statName)
                return i.statValue;
        }
        return null;
    }

    public float GetStat(string statName, int level)
    {
        UpgradableAttributeValue stat = GetStat(statName);
        // A missing stat yields 0 rather than an error.
        if (stat != null)
            return stat.GetValue(level);
        else
            return (default);
    }

    public string GetString(string statName, int level)
    {
        UpgradableAttributeValue stat = GetStat(statName);
        // A missing stat yields an empty string.
        if (stat != null)
            return stat.GetString(level);
        else
            return string.Empty;
    }
}

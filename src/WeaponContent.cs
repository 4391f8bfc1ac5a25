/*
 * Defines a weapon asset with its stats and passives, and builds rich-text strings for them. Each
 * stat value grows with level through an integer step, a multiplier and an exponent, and may be
 * capped. The string helpers join the per-stat text with a separator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class WeaponAttribute
{
    public string statName, statColor = "#cfcfcfff";
    public string statCodeName;
    public WeaponAttributeValue statValue = new WeaponAttributeValue();

    public string GetAttributeNameString(int level)
    {
        return "<color=" + statColor + ">" + statName + "</color>";
    }

    public string GetAttributeValueString(int level)
    {
        return statValue.GetString(level);
    }

    public string GetAttributeString(int level)
    {
        // The value comes first, and its string ends in a space, which separates it from the name.
        return GetAttributeValueString(level) + GetAttributeNameString(level);
    }
}

[System.Serializable]
public class WeaponAttributeValue
{
    #region attributes
    public float baseValue;
    public float valueIncrement;
    public int incrementPerLevel = 1;
    public float valueExponentialIncrement = 1;
    public int valueCap;
    public string valueFormat;
    public string valueColor = "yellow";
    public bool floorString; //upon getstring, round the final string into an integer
    public string valueUnit;
    public string valueOperator;
    #endregion

    /// <summary>
    /// Level 0 or below returns 0. Otherwise the level is divided by incrementPerLevel (at least 1)
    /// with integer division, multiplied by valueIncrement, raised to valueExponentialIncrement,
    /// and added to baseValue. For example, base 10, increment 2, every 3 levels and exponent 1
    /// give 10 + 2 × 2 = 14 at level 7. A positive valueCap acts as a ceiling when the increment is
    /// positive, and as a floor when the increment is zero or negative.
    /// </summary>
    public float GetValue(int level)
    {
        if (level > 0)
        {
            return (valueCap <= 0) ?
                baseValue + Mathf.Pow(level / Mathf.Max(1, incrementPerLevel) * valueIncrement, valueExponentialIncrement) :
                (valueIncrement <= 0) ? Mathf.Max(valueCap, baseValue + Mathf.Pow(level / Mathf.Max(1, incrementPerLevel) * valueIncrement, valueExponentialIncrement)) :
                Mathf.Min(valueCap, baseValue + Mathf.Pow(level / Mathf.Max(1, incrementPerLevel) * valueIncrement, valueExponentialIncrement));
        }
        else
            return (default);
    }

    /// <summary>
    /// With operator "+", value 14, format "0", unit "%" and the default color, this gives
    /// "&lt;color=yellow&gt;+14% &lt;/color&gt;". When floorString is set, the value is floored
    /// before formatting.
    /// </summary>
    public string GetString(int level)
    {
        return (floorString) ? "<color=" + valueColor + ">" + valueOperator + Mathf.Floor(GetValue(level)).ToString(valueFormat) + valueUnit + " </color>" :
            "<color=" + valueColor + ">" + valueOperator + GetValue(level).ToString(valueFormat) + valueUnit + " </color>";
    }
}

[System.Serializable]
public class WeaponPassiveAttribute
{
    public string passiveName, passiveColor = "#00ffffff";

    /// <summary>
    /// The level is ignored, so a passive shows only its colored name.
    /// </summary>
    public string GetAttributeString(int level)
    {
        return "<color=" + passiveColor + ">" + passiveName + "</color>";
    }
}

[CreateAssetMenu(fileName = "New WeaponContent", menuName = "Content/WeaponContent")]
public class WeaponContent : ScriptableObject
{
    #region attributes
    public int id;
    public string weaponName;
    public Sprite icon;
    public RARITY rarity;
    public GameObject shooterPrefab;
    public List<WeaponAttribute> statList = new List<WeaponAttribute>();
    public List<WeaponPassiveAttribute> passiveList = new List<WeaponPassiveAttribute>();
    #endregion

    public WeaponContent()
    {
        // Seeds new assets with damage and firerate stats.
        WeaponAttribute newStat = new WeaponAttribute();
        newStat.statName = "Damage";
        newStat.statCodeName = "damage";
        statList.Add(newStat);

        WeaponAttribute newerStat = new WeaponAttribute();
        newerStat.statName = "Firerate";
        newerStat.statCodeName = "firerate";
        statList.Add(newerStat);
    }
    
    public WeaponAttributeValue GetStat(string statName)
    {
        foreach (var i in statList)
        {
            if (i.statCodeName == statName)
                return i.statValue;
        }

        return null;
    }

    /// <summary>
    /// Unlike GetStat, a missing stat yields the caller's baseValue rather than null.
    /// </summary>
    public float GetStatValue(string statName, int level, float baseValue = 0)
    {
        foreach (var i in statList)
        {
            if (i.statCodeName == statName)
                return i.statValue.GetValue(level);
        }

        return baseValue;
    }

    public string GetStatNameString(int level, string separator)
    {
        string newString = string.Empty;

        foreach (var i in statList)
            newString += i.GetAttributeNameString(level) + separator;
        foreach (var i in passiveList)
            newString += i.GetAttributeString(level) + separator;

        // Cuts off the trailing separator, so the two lists must not both be empty: otherwise the
        // length to keep would be negative and Substring throws.
        return newString.Substring(0, newString.Length - separator.Length);
    }

    public string GetStatValueString(int level, string separator)
    {
        string newString = string.Empty;

        // Lists only the stats, not the passives, so the number of entries can differ from the
        // name string.
        foreach (var i in statList)
            newString += i.GetAttributeValueString(level) + separator;

        return newString.Substring(0, newString.Length - separator.Length);
    }

    public string GetStatListString(int level, string separator)
    {
        string newString = string.Empty;

        foreach (var i in statList)
        {
            newString += i.GetAttributeString(level) + separator;
        }

        foreach (var i in passiveList)
        {
            newString += i.GetAttributeString(level) + separator;
        }

        return newString.Substring(0, newString.Length - separator.Length);
    }
}

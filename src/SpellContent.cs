/*
 * Describes one spell and turns its description into display text by filling placeholders with
 * stat values. The values come either for a given level or from each value's own level-free
 * string.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SpellContent : MonoBehaviour
{
    public string spellName;
    public SPELL id;
    public int tier, stageUnlock;
    public int maxLevel = 5;

    [TextArea(15, 20)]
    public string description;
    public List<UpgradableAttribute> statList = new List<UpgradableAttribute>();
    public CostAttribute cost = new CostAttribute();

    public string GetDescriptionParsed(int level)
    {
        string descParsedString = description;

        for (var i = 0; i < statList.Count; i++)
        {
            // Each placeholder is a code name in angle brackets: with the code name damage, every
            // "<damage>" is replaced. Placeholders with no matching stat stay as written.
            string parseString = "<" + statList[i].statCodeName + ">";
            string valueString = statList[i].statValue.GetString(level);
            descParsedString = descParsedString.Replace(parseString, valueString);
        }
        return descParsedString;
    }

    public string GetDescriptionParsed()
    {
        string descParsedString = description;

        for (int i = 0; i < statList.Count; i++)
        {
            string parseString = "<" + statList[i].statCodeName + ">";
            string valueString = statList[i].statValue.GetString();
            descParsedString = descParsedString.Replace(parseString, valueString);
        }
        return descParsedString;
    }

    public UpgradableAttributeValue GetStat(string statName)
    {
        // Returns the first stat with a matching code name, or null.
        foreach (var i in statList)
        {
            if (i.statCodeName == statName)
                return i.statValue;
        }
        return null;
    }
}

/*
 * Upgradable stat value: baseValue plus valueIncrement for every incrementPerLevel levels, with an
 * optional cap. CalculateValue caches the result for GetString, while GetString(level) formats a
 * value without caching it. UpgradableAttribute pairs the value with a display name and a code
 * name.
 */
using UnityEngine;

[System.Serializable]
public class UpgradableAttributeValue
{
    public float baseValue;
    public float valueIncrement;
    public float valueCap;
    [HideInInspector]
    public float value;
    public string valueFormat;
    public string valueUnit;
    public string valueOperator;
    public int incrementPerLevel = 1;

    public float GetValue(int level)
    {
        // Levels of zero or below give 0, not baseValue.
        if (level > 0)
        {
            if (valueCap > 0)
            {
                if (valueIncrement > 0)
                {
                    // Integer division steps the value once every incrementPerLevel levels. For
                    // example, increment 2, incrementPerLevel 3 and level 7 add 4. Here the cap is
                    // a ceiling.
                    return Mathf.Min(valueCap, baseValue + (level / Mathf.Max(1, incrementPerLevel)) * valueIncrement);
                }
                else
                {
                    // With a non-positive increment, the cap acts as a floor. For example, base
                    // 10, increment -1 and cap 4 stop at 4.
                    return Mathf.Max(valueCap, baseValue + (level / Mathf.Max(1, incrementPerLevel)) * valueIncrement);
                }
            }
            else
            {
                return baseValue + (level / Mathf.Max(1, incrementPerLevel)) * valueIncrement;
            }
        }
        return 0;
    }

    public void CalculateValue(int level)
    {
        value = GetValue(level);
    }

    public string GetString()
    {
        return valueOperator + value.ToString(valueFormat) + valueUnit;
    }

    public string GetString(int level)
    {
        return valueOperator + GetValue(level).ToString(valueFormat) + valueUnit;
    }
}

[System.Serializable]
public class UpgradableAttribute
{
    public string statName;
    public string statCodeName;
    public UpgradableAttributeValue statValue = new UpgradableAttributeValue();
}

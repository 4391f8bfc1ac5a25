/*
 * Player stat curve: baseValue + (level * valueIncrement) ^ valueExponentialIncrement, formatted
 * with valueFormat and then valueUnit appended. For example, base 1, increment 0.5, exponent 1 and
 * level 4 give 3.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAttributeValue
{
    public float baseValue;
    public float valueIncrement;
    public string valueFormat;
    public string valueUnit;
    public float valueExponentialIncrement = 1.0f;

    private float GetIncrement(int level)
    {
        return Mathf.Pow(level * valueIncrement, valueExponentialIncrement);
    }

    public float GetValue(int level)
    {
        return baseValue + GetIncrement(level);
    }

    public string GetString(float value)
    {
        return value.ToString(valueFormat) + valueUnit;
    }
}

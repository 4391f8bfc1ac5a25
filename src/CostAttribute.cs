/*
 * Cost curve: baseValue + (level * valueIncrement) ^ valueExponentialIncrement. For example, base
 * 10, increment 5, exponent 2 and level 3 give 235.
 */
using UnityEngine;

[System.Serializable]
public class CostAttribute
{
    public float baseValue;
    public float valueIncrement;
    public float valueExponentialIncrement = 1.0f;
    [HideInInspector]
    public float value;

    public float GetValue(int level)
    {
        return baseValue + Mathf.Pow(level * valueIncrement, valueExponentialIncrement);
    }

    public void CalculateValue(int level)
    {
        value = GetValue(level);
    }
}

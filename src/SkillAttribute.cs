/*
 * Linear skill value baseValue + level * valueIncrement, written as rich text with the operator,
 * number and unit in yellow, placed before or after valueText. For example, base 5, increment 2,
 * level 3, "+" and "%" give a yellow +11%.
 */
using UnityEngine;

[System.Serializable]
public class SkillAttribute
{
    public float baseValue;
    public float valueIncrement;
    public string valueOperator = "+";
    public string valueText;
    public string valueUnit;
    public bool valueAfterText;
    public string valueFormat;

    public float GetValue(int level)
    {
        return baseValue + level * valueIncrement;
    }

    public string GetString(int level)
    {
        if (valueAfterText)
        {
            return $"{valueText} <color=yellow>{valueOperator}{GetValue(level).ToString(valueFormat)}{valueUnit}</color>";
        }
        else
        {
            return $"<color=yellow>{valueOperator}{GetValue(level).ToString(valueFormat)}{valueUnit}</color> {valueText}";
        }
    }
}

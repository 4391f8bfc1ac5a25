/*
 * Serialized data for one stat: id, display name, icon, value and cost attributes, cap and unlock
 * day. GetString hands formatting to the value attribute.
 */
using UnityEngine;

public class StatContent : MonoBehaviour {
    public STAT id;
    public string statName;
    public Sprite statImage;
    public PlayerAttributeValue value = new PlayerAttributeValue();
    public CostAttribute cost = new CostAttribute();
    public int cap = 0;
    public int dayUnlock = 0;

    public virtual string GetString(float value) {
        return this.value.GetString(value);
    }
}

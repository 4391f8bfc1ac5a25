/*
 * Holds each skill's icon, name, level cap, value and cost in an array with one slot per SKILL
 * value, read either by int or by SKILL.
 */
using UnityEngine;

[System.Serializable]
public class SkillContent
{
    public SKILL id;
    public Sprite icon;
    public string name;
    public int levelCap;
    public SkillAttribute value;
    public CostAttribute cost;

    [System.Serializable]
    public struct Level
    {
        public int count;
        public int reward;
    }
}

public class SkillDirectory : MonoBehaviour
{
    /// <summary>
    /// Slot i is returned for SKILL value i, so the entries must be in SKILL order.
    /// </summary>
    [SerializeField]
    SkillContent[] node = new SkillContent[(int)SKILL.NUM_SKILL];

    public SkillContent Get(int id)
    {
        return node[id];
    }

    public SkillContent Get(SKILL id)
    {
        return node[(int)id];
    }

    public SkillAttribute GetAttribute(SKILL id)
    {
        return Get(id).value;
    }
}

/*
 * Binds a spell's content to a level and a base damage, and reads each stat by name at that level.
 */
using UnityEngine;

public class SpellStatsheet
{
    private SpellContent content;
    private int level;
    public float baseDamage;

    public SpellStatsheet(SpellContent content, int level, float baseDamage)
    {
        this.content = content;
        this.level = level;
        this.baseDamage = baseDamage;
    }

    public float GetStat(string statName)
    {
        UpgradableAttributeValue stat = content.GetStat(statName);
        if(stat != null)
        {
            return stat.GetValue(level);
        }
        // Missing stats read as 0, which callers treat as unset.
        return 0;
    }
}

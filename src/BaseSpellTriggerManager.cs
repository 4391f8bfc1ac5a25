/*
 * Passes stats and damage on to a list of triggers set in the inspector, and keeps the stats so
 * other components can read single values from them. The type parameter lets subclasses call
 * setters that only one trigger type has.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseSpellTriggerManager<T> : MonoBehaviour where T : SpellTrigger
{
    [SerializeField] protected List<T> spellTrigger = new List<T>(1);
    private SpellStatsheet stats;

    public virtual void SetStats(SpellStatsheet stats)
    {
        this.stats = stats;
        foreach(T spellTrigger in spellTrigger)
        {
            spellTrigger.SetStats(stats);
        }
    }

    /// <summary>
    /// Returns 0 until SetStats has run.
    /// </summary>
    public float GetStat(string statName)
    {
        if (stats != null)
        {
            return stats.GetStat(statName);
        }
        return 0;
    }


    public void SetDamage(float damage)
    {
        foreach (T spellTrigger in spellTrigger)
        {
            spellTrigger.SetDamage(damage);
        }
    }
}

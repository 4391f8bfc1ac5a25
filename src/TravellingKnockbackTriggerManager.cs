/*
 * Adds a call that sets the knockback amount on every listed travelling trigger.
 */
using UnityEngine;

public class TravellingKnockbackTriggerManager : BaseSpellTriggerManager<TravellingKnockbackTrigger>
{
    public void SetKnockback(float knockbackAmount)
    {
        foreach(TravellingKnockbackTrigger trigger in spellTrigger)
        {
            trigger.SetKnockback(knockbackAmount);
        }
    }
}

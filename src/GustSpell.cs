/*
 * A drag-aimed spell whose spawned effect gets its stats through a knockback trigger manager.
 */
using UnityEngine;

public class GustSpell : DraggableSpell
{
    protected override void PostGenerateSpellAnim(GameObject spellAnim)
    {
        spellAnim.GetComponent<TravellingKnockbackTriggerManager>().SetStats(stats);
    }
}

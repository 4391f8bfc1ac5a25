/*
 * Hands each spawned effect's ice-shard trigger manager the spell's stats.
 */
using UnityEngine;

public class BlizzardSpell : Spell
{
    protected override void PostGenerateSpellAnim(GameObject spellAnim)
    {
        spellAnim.GetComponent<IceShardAOETriggerManager>().SetStats(stats);
    }
}

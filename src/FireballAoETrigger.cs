/*
 * Hits each enemy touched while enabled with direct damage and, when burn damage is set, a
 * damage-over-time effect.
 */
using UnityEngine;

public class FireballAoETrigger : OneTickSpellTrigger
{
    [SerializeField] private DoTEffect dot;

    protected override void OnHitEnemy(EnemyBase enemy)
    {
        if (enabled)
        {
            DamageEnemy(enemy, damage);
            if(dot.damagePerTick > 0)
            {
                enemy.OnDoT(dot);
            }
        }

        base.OnHitEnemy(enemy);
    }

    public override void SetStats(SpellStatsheet stats)
    {
        base.SetStats(stats);
        // Burn damage scales with the same base damage as the hit, and the tick rate set in the
        // inspector is kept.
        dot.InitDoT(stats.baseDamage * stats.GetStat("burn_damage"), stats.GetStat("burn_duration"), dot.tickRate);
    }
}

/*
 * Damages each enemy touched while enabled and, when the freeze has a positive duration, applies
 * it as a slow effect.
 */
using UnityEngine;

public class IceShardAoETrigger : OneTickSpellTrigger
{
    [SerializeField] private SlowEffect freeze;

    protected override void OnHitEnemy(EnemyBase enemy)
    {
        if (enabled)
        {
            DamageEnemy(enemy, damage);
            if(freeze.duration > 0)
            {
                enemy.OnSlow(freeze);
            }
        }

        base.OnHitEnemy(enemy);
    }

    public override void SetStats(SpellStatsheet stats)
    {
        base.SetStats(stats);
        // A missing freeze_duration stat reads as 0, which turns the freeze off.
        freeze.duration = stats.GetStat("freeze_duration");
    }

    public void SetFreezeDuration(float freezeDuration)
    {
        freeze.duration = freezeDuration;
    }
}

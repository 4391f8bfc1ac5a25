/*
 * Damages every enemy each pulse touches, and slows it when both the slow duration and the slow
 * percent are positive.
 */
using UnityEngine;

public class MultiTickSlowTrigger : MultiTickSpellTrigger
{
    [SerializeField] private SlowEffect slow;

    protected override void OnHitEnemy(EnemyBase enemy)
    {
        DamageEnemy(enemy, damage);
        if (slow.duration > 0 && slow.percent > 0)
        {
            enemy.OnSlow(slow);
        }

        base.OnHitEnemy(enemy);
    }

    public override void SetStats(SpellStatsheet stats)
    {
        base.SetStats(stats);
        // The stat is a percent, so 30 becomes 0.3.
        slow.percent = stats.GetStat("slow_percent") * 0.01f;
    }
}

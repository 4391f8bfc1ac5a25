/*
 * Damages each enemy touched while enabled for its flat damage plus a share of the enemy's current
 * health.
 */
using UnityEngine;

public class ZapAoETrigger : OneTickSpellTrigger
{
    [SerializeField] private float currentHealthPercent;
    protected override void OnHitEnemy(EnemyBase enemy)
    {
        if (enabled)
        {
            DamageEnemy(enemy, damage + enemy.GetCurrentHealth() * currentHealthPercent);
        }

        base.OnHitEnemy(enemy);
    }

    public override void SetStats(SpellStatsheet stats)
    {
        base.SetStats(stats);
        // The stat is a percent: 10 gives 0.1, so 20 damage against an enemy with 200 health deals
        // 40.
        currentHealthPercent = stats.GetStat("bloodrazor") * 0.01f;
    }

    public void SetCurrentHealthDamage(float currentHealthPercent)
    {
        this.currentHealthPercent = currentHealthPercent;
    }
}

/*
 * A travelling trigger that damages each enemy and pushes it toward +x once per activation. It
 * tracks enemies already hit in a list that is cleared on enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class TravellingKnockbackTrigger : TravellingSpellTrigger
{
    [SerializeField] protected float knockbackAmount = 1;
    protected List<EnemyBase> triggeredEnemy = new List<EnemyBase>();

    protected override void OnEnable()
    {
        base.OnEnable();
        triggeredEnemy.Clear();
    }

    protected virtual void OnHitEnemyResponse(EnemyBase enemy)
    {
        if (DamageEnemy(enemy, damage))
        {
            enemy.OnHitEffect(StatusEffectColor.onHit);
        }
        enemy.OnSpellKnockback(Vector3.right * knockbackAmount, 0);
        // Dead enemies are not recorded; living ones are skipped on later touches until the next
        // activation.
        if (!enemy.IsDead())
        {
            triggeredEnemy.Add(enemy);
        }
    }

    protected override void OnHitEnemy(EnemyBase enemy)
    {
        if (enabled && !triggeredEnemy.Contains(enemy))
        {
            OnHitEnemyResponse(enemy);
        }

        base.OnHitEnemy(enemy);
    }

    public override void SetStats(SpellStatsheet stats)
    {
        base.SetStats(stats);
        // A missing knockback stat gives 0.
        knockbackAmount = stats.GetStat("knockback");
    }

    public void SetKnockback(float knockbackAmount)
    {
        this.knockbackAmount = knockbackAmount;
    }
}

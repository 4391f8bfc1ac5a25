/*
 * Damages each enemy touched while enabled; the one-tick base then shuts the trigger down.
 */
using UnityEngine;

public class AoETrigger : OneTickSpellTrigger
{
    protected override void OnHitEnemy(EnemyBase enemy)
    {
        if (enabled)
        {
            DamageEnemy(enemy, damage);
        }

        base.OnHitEnemy(enemy);
    }
}

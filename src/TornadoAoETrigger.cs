/*
 * Each pulse damages the enemy and pulls it toward the tornado's centre, harder the farther away
 * it is.
 */
using UnityEngine;

public class TornadoAoETrigger : MultiTickSpellTrigger
{
    [SerializeField] private float pullRate = 1;

    protected override void OnHitEnemy(EnemyBase enemy)
    {
        if (DamageEnemy(enemy, damage))
        {
            enemy.OnHitEffect(StatusEffectColor.onHit);
        }

        Vector3 pullDir = transform.position - enemy.transform.position;
        // Drops z: an enemy at (3, 1, 0.5) with the centre at the origin gives (-3, -1, 0).
        pullDir = Vector3.Scale(pullDir, Vector2.one);

        enemy.OnSpellKnockback(pullDir * pullRate, 0); 

        base.OnHitEnemy(enemy);
    }
}

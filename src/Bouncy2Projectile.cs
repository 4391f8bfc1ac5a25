/*
 * Leaves the bouncing projectile's enemy and orbital collision handling unchanged by passing both
 * cases to the base class.
 */
using UnityEngine;

public class Bouncy2Projectile : BouncyProjectile
{
    [SerializeField] private BoxCollider2D box = null;

    protected override void OnEnemyCollision(EnemyBase enemy)
    {
        base.OnEnemyCollision(enemy);
    }

    protected override void OnOrbitalCollision(Orbital orbital)
    {
        base.OnOrbitalCollision(orbital);
    }
}

/*
 * Always fires a single projectile whatever the count. Its Load keeps the raw stats with knockback
 * cut to a quarter and does not prepare the pool.
 */
using UnityEngine;

public class SingleShooter : Shooter
{
    protected override int FireProjectile(int projectile, Vector3 direction)
    {
        GenerateProjectile(direction, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        return 1;
    }

    public override void Load()
    {
        stats.Load();
        stats.knockback *= 0.25f;
    }
}

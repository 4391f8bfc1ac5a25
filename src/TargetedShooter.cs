/*
 * Spawns its projectile directly at the target position with z set to -100, instead of firing from
 * the shooter. The direction parameter carries that position. Returns 0 when no prefab is
 * assigned.
 */
using UnityEngine;

public class TargetedShooter : Shooter
{
    protected override GameObject GenerateProjectile(Vector3 direction, float angle)
    {
        direction.z = -100.0f;
        return projectilePool.Instantiate(direction, Quaternion.identity);
    }

    public override int Fire(Vector3 target)
    {
        if (projectilePrefab)
        {
            GenerateProjectile(target, 0.0f);
            return 1;
        }
        return 0;
    }
}

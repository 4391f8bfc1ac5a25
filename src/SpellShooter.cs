/*
 * Spawns each projectile at the shooter's XY with z set to -100 and rotated to the aim angle. It
 * does not set the projectile's stats or direction.
 */
using UnityEngine;

public class SpellShooter : Shooter
{
    private Vector3 position = Vector3.zero;

    protected override GameObject GenerateProjectile(Vector3 direction, float angle)
    {
        position.Set(transform.position.x, transform.position.y, -100.0f);
        return projectilePool.Instantiate(position, Quaternion.AngleAxis(angle, Vector3.forward));
    }
}

/*
 * Shooter that fires a single spell projectile toward the target at angle 0 and gives it the
 * shooter's damage. Fire returns 1, or 0 when no prefab is set.
 */
using UnityEngine;

public class TargetedSpellShooter : TargetedShooter {
    protected override GameObject GenerateProjectile(Vector3 direction, float angle) {
        GameObject projectile = base.GenerateProjectile(direction, angle);

        projectile.GetComponent<SpellTriggerManager>().SetDamage(stats.damage);
        return projectile;
    }

    public override int Fire(Vector3 target) {
        if (projectilePrefab) {
            GenerateProjectile(target, 0);
            return 1;
        }
        return 0;
    }
}

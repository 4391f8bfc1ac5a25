/*
 * Spell shooter that passes the loaded damage and knockback to each spawned projectile's
 * travelling knockback trigger.
 */
using UnityEngine;

public class ElaineShooter : SpellShooter {
  protected override GameObject GenerateProjectile(Vector3 direction, float angle) {
    GameObject p = base.GenerateProjectile (direction, angle);
    p.GetComponent<TravellingKnockbackTriggerManager>().SetDamage (stats.damage);
    p.GetComponent<TravellingKnockbackTriggerManager>().SetKnockback (stats.knockback);
    return p;
  }
}

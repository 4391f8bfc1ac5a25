/*
 * Shooter that spawns one zap area trigger at its own position, set to the loaded damage plus a
 * fraction of the target's current health.
 */
using UnityEngine;

public class EstherShooter : Shooter {
  private Vector3 position;
  private float bloodrazor;

  protected override GameObject GenerateProjectile (Vector3 direction, float angle) {
    position.Set (transform.position.x, transform.position.y, -100);
    GameObject projectile = projectilePool.Instantiate (position, Quaternion.Euler (0, 0, angle));
    projectile.GetComponent<ZapAoETrigger>().SetDamage (stats.damage);
    projectile.GetComponent<ZapAoETrigger>().SetCurrentHealthDamage (bloodrazor);
    return projectile;
  }

  protected override int FireProjectile (int projectile, Vector3 direction) {
    // The projectile count is ignored; exactly one trigger spawns, rotated to face the aim
    // direction.
    GenerateProjectile (direction, Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg);
    return 1;
  }

  public override void Load(float playerDamage, HeroContent hero, int level) {
    base.Load(playerDamage, hero, level);
    // The stat is a percentage, so 15 becomes 0.15.
    bloodrazor = hero.GetStat("bloodrazor", level) * 0.01f;
  }
}

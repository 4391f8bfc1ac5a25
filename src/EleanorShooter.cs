/*
 * Shooter whose volley grows with the number of enemies alive, capped by a hero stat.
 */
using UnityEngine;

public class EleanorShooter : Shooter {
  private int maxProjectiles = 10;
  private float projectilePerEnemy = 0.1f;

  public override int Fire (Vector3 target) {
    if (projectilePrefab) {
      Vector3 direction = target - transform.position;
      direction.Scale (new Vector3 (1, 1, 0));
      direction.Normalize ();
      // With a base of 1, 25 enemies and 0.1 per enemy this fires 1 + 2 = 3 projectiles, never
      // more than maxProjectiles.
      FireProjectile (Mathf.Min (maxProjectiles, stats.projectile + (int) (EnemyBase.count * projectilePerEnemy)), direction);
    }
    return 1;
  }

  public override void Load(float playerDamage, HeroContent hero, int level) {
    base.Load(playerDamage, hero, level);
    this.maxProjectiles = (int) hero.GetStat ("max_proj", level);
    // The stat is enemies per extra projectile, so 10 becomes 0.1.
    this.projectilePerEnemy = 1 / hero.GetStat ("proj_per_enemy", level);
  }
}

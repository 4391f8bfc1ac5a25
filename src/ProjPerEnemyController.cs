/*
 * Before each shot, sets the shooter's projectile count from the number of enemies alive: 1 plus
 * one per 1/projectilePerEnemy enemies, capped at maxProjectiles.
 */
using UnityEngine;

public class ProjPerEnemyController : AIController {
  [SerializeField]
  private int maxProjectiles = 9;
  [SerializeField]
  private float projectilePerEnemy = 0.1f;

  protected override void OnShoot (GameObject target) {
    // With 35 enemies and 0.1 per enemy this gives 1 + 3 = 4, overwriting the loaded projectile
    // stat.
    shooter.GetStats().projectile = Mathf.Min (maxProjectiles, 1 + (int) (EnemyBase.count * projectilePerEnemy));
    base.OnShoot (target);
  }

  public override void Load (float playerDamage, int level) {
    base.Load (playerDamage, level);
    maxProjectiles = (int) heroContent.GetStat("max_proj", level);
    projectilePerEnemy = 1 / heroContent.GetStat("proj_per_enemy", level);
  }
}

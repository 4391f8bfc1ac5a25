/*
 * Fixed-target shooter whose projectiles carry an ice-shard area trigger. Each spawn is given the
 * loaded damage and a freeze duration, which stays 1 until Load reads the hero's freeze_duration
 * stat.
 */
using UnityEngine;

public class DewittShooter : FixedTargetShooter {
  private float freezeDuration = 1;

  protected override GameObject GenerateProjectile(Vector3 direction, float angle) {
    GameObject p = base.GenerateProjectile (direction, angle);
    p.GetComponent<IceShardAOETriggerManager>().SetDamage (stats.damage);
    p.GetComponent<IceShardAOETriggerManager>().SetFreezeDuration (freezeDuration);
    return p;
  }

  public override void Load (float playerDamage, HeroContent hero, int level) {
    base.Load (playerDamage, hero, level);
    freezeDuration = hero.GetStat ("freeze_duration", level);
  }
}

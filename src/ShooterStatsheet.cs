/*
 * Shooter stats from two sources: Load() reads the player's stats, and Load(HeroContent, int)
 * reads a hero's stats at a level and applies floors.
 */
using UnityEngine;
using System;

[Serializable]
public class ShooterStatsheet {
  public static float baseKnockback = 0.05f;

  public float damage = 1;
  public float knockback;
  public float critChance;
  public float critDamage = 2;
  public float firerate = 1;
  public int projectile = 1;

  public void Load () {
    damage = GameData.GetPlayerStat (STAT.Damage);
    firerate = GameData.GetPlayerStat (STAT.FireRate);
    knockback = GameData.GetPlayerStat (STAT.Knockback);
    critChance = GameData.GetPlayerStat (STAT.CriticalRate);
    // Crit damage is stored as a percentage, so 250 becomes a 2.5× multiplier.
    critDamage = GameData.GetPlayerStat (STAT.CriticalDamage) * 0.01f;
    projectile = (int) GameData.GetPlayerStat (STAT.ProjectileCount);
  }

  public void Load (HeroContent data, int level) {
    damage = data.GetStat ("damage", level);
    firerate = data.GetStat ("firerate", level);
    // A hero without a positive firerate falls back to the reciprocal of its cooldown: a 4 s
    // cooldown gives 0.25.
    firerate = firerate > 0 ? firerate : 1 / data.GetStat ("cooldown", level);
    // Default knockback value of skill statsheet
    knockback = Mathf.Max (baseKnockback, data.GetStat("knockback", level));
    critChance = data.GetStat ("crit", level);
    // Floors crit at 2× here and the projectile count at one on the next line.
    critDamage = Mathf.Max (2, data.GetStat ("crit_damage", level) * 0.01f);
    projectile = Mathf.Max (1, (int) data.GetStat ("projectile", level));
  }
}

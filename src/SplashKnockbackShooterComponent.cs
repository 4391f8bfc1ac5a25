/*
 * Reads the splash knockback for the hero's level and copies it into each spawned projectile's
 * knockback response.
 */
using UnityEngine;

public class SplashKnockbackShooterComponent : SplashShooterComponent
{
    [SerializeField]
    private float knockback = 1;

    public override void GenerateProjectile(SplashProjectile projectile)
    {
        projectile.GetComponentInChildren<ProjectileSplashKnockback>().SetKnockback(knockback);
    }

    public override void Load(float playerDamage, HeroContent hero, int level)
    {
        knockback = hero.GetStat("knockback_splash", level);
    }
}

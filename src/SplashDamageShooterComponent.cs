/*
 * Sets splash damage as a percent of player damage (for example, 40 percent of 50 gives 20) and
 * writes it into each spawned projectile's damage response.
 */
using UnityEngine;

public class SplashDamageShooterComponent : SplashShooterComponent
{
    [SerializeField]
    private float damage = 1;

    public override void GenerateProjectile(SplashProjectile projectile)
    {
        projectile.GetComponentInChildren<ProjectileSplashDamage>().SetDamage(damage);
    }

    public override void Load(float playerDamage, HeroContent hero, int level)
    {
        damage = playerDamage * (hero.GetStat("splash_damage", level) * 0.01f);
    }
}

/*
 * Reads the slow percent for the hero's level, converting it to a fraction (30 becomes 0.3), and
 * copies it into each spawned projectile's slow response.
 */
using UnityEngine;

public class SplashSlowShooterComponent : SplashShooterComponent
{
    [SerializeField]
    private SlowEffect slow;

    public override void GenerateProjectile(SplashProjectile projectile)
    {
        projectile.GetComponentInChildren<ProjectileSplashSlow>().SetSlow(slow);
    }

    public override void Load(float playerDamage, HeroContent hero, int level)
    {
        slow.percent = hero.GetStat("slow_percent", level) * 0.01f;
    }
}

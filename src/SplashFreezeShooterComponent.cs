/*
 * Reads the freeze duration for the hero's level and copies it into each spawned projectile's
 * freeze response.
 */
using UnityEngine;

public class SplashFreezeShooterComponent : SplashShooterComponent
{
    [SerializeField]
    private SlowEffect freeze;

    public override void GenerateProjectile(SplashProjectile projectile)
    {
        projectile.GetComponentInChildren<ProjectileSplashFreeze>().SetFreeze(freeze);
    }

    public override void Load(float playerDamage, HeroContent hero, int level)
    {
        freeze.duration = hero.GetStat("freeze_duration", level);
    }
}

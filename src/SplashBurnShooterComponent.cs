/*
 * Configures burn splash. Load reads the hero's burn damage, duration and chance for the level,
 * converting the chance from percent (25 becomes 0.25) and keeping the tick rate. Each spawned
 * projectile's burn response is then set from these values.
 */
using UnityEngine;

public class SplashBurnShooterComponent : SplashShooterComponent
{
    [SerializeField]
    private float probability = 1;
    [SerializeField]
    private DoTEffect burn;

    public override void GenerateProjectile(SplashProjectile projectile)
    {
        projectile.GetComponentInChildren<ProjectileSplashBurn>().Set(burn, probability);
    }

    public override void Load(float playerDamage, HeroContent hero, int level)
    {
        burn.InitDoT(hero.GetStat("burn_damage", level), hero.GetStat("burn_duration", level), burn.tickRate);
        probability = hero.GetStat("burn_chance", level) * 0.01f;
    }
}

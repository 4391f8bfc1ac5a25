/*
 * Contract for one splash effect: configure a spawned projectile and load values from hero stats.
 */
using UnityEngine;

public abstract class SplashShooterComponent : MonoBehaviour
{
    public abstract void GenerateProjectile(SplashProjectile projectile);
    public abstract void Load(float playerDamage, HeroContent hero, int level);
}

/*
 * Shooter whose projectiles carry splash effects. After the base spawn, each splash component
 * configures the new projectile. On the hero load path, each component also reads its hero stats.
 */
using UnityEngine;

public class SplashShooter : Shooter
{
    [SerializeField]
    private SplashShooterComponent[] splashShooter = new SplashShooterComponent[1];

    protected override GameObject GenerateProjectile(Vector3 direction, float angle)
    {
        GameObject obj = base.GenerateProjectile(direction, angle);
        for (int i = 0; i < splashShooter.Length; ++ i)
        {
            // Components run in array order on the same projectile, after the base class has set
            // its stats and direction.
            splashShooter[i].GenerateProjectile(obj.GetComponent<SplashProjectile>());
        }
        return obj;
    }

    public override void Load(float playerDamage, HeroContent hero, int level)
    {
        base.Load(playerDamage, hero, level);
        for (int i = 0; i < splashShooter.Length; ++ i)
        {
            splashShooter[i].Load(playerDamage, hero, level);
        }
    }
}

/*
 * Applies a burn damage-over-time in the splash. The directly hit enemy always burns, and other
 * enemies burn with the given probability.
 */
using UnityEngine;

public class ProjectileSplashBurn : ProjectileSplashResponse
{
    [SerializeField]
    private SplashProjectile projectile;
    [SerializeField]
    private DoTEffect burn;
    [SerializeField]
    private float probability = 1.0f;
    private float damagePerTick = 1;

    public override void OnSplashResponse(EnemyBase enemy)
    {
        if (enemy == splashedEnemy || Random.Range(0.0f, 1.0f) < probability)
        {
            // damagePerTick is a factor on the projectile's current damage. For example, 0.2 with
            // 50 damage writes 10 per tick into the burn before it is applied.
            burn.damagePerTick = damagePerTick * projectile.GetDamage();
            enemy.OnDoT(burn);
        }
    }

    public void Set(DoTEffect burn, float probability)
    {
        this.burn.damagePerTick = damagePerTick = burn.damagePerTick;
        this.burn.duration = burn.duration;
        this.probability = probability;
    }
}

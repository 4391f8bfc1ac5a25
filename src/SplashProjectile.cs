/*
 * Projectile whose enemy hit also triggers its splash, after the normal damage and knockback.
 */
using UnityEngine;
using UnityEngine.Events;

public class SplashProjectile : Projectile
{
    [SerializeField]
    private ProjectileSplash splash;

    protected override void OnEnemyCollision(EnemyBase enemy)
    {
        base.OnEnemyCollision(enemy);
        splash.OnSplash(enemy);
    }

    protected override void OnEnemyCollisionDestroyProjectile()
    {
        if (piercing > 0.0f)
        {
            piercingDmgMultiplier *= piercing;
        }
        else
        {
            // Marks the projectile destroyed so that it stops handling hits, but leaves it in play
            // so that the splash area can trigger. ProjectileSplash destroys it afterwards.
            destroyed = true;
        }
    }
}

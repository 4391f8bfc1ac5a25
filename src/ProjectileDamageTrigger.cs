/*
 * A one-tick projectile hit that damages through the enemy's projectile handler and flashes the
 * enemy. It pushes the enemy right when the enemy lies to the trigger's right, and may count one
 * landed shot per activation.
 */
using UnityEngine;

public class ProjectileDamageTrigger : OneTickSpellTrigger
{
    public float knockback;
    [SerializeField] private bool trackProjectileAcc;
    private bool trackProjectile;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Copied on each activation so that at most one landed shot is counted per activation.
        trackProjectile = trackProjectileAcc;
    }

    protected void TrackProjectile()
    {
        if(trackProjectile)
        {
            GameplayStatistics.shotsLanded++;
            trackProjectile = false;
        }
    }

    protected override bool DamageEnemy(EnemyBase enemy, float damage)
    {
        if (enemy.OnProjectileHit(damage))
        {
            WorldCanvas.AddDamageText(enemy.GetCenterPosition(), (int)damage, damageColor);
            return true;
        }
        return false;
    }

    protected virtual void OnHitEnemyResponse(EnemyBase enemy, float damage)
    {
        if (DamageEnemy(enemy, damage))
        {
            enemy.OnHitEffect(StatusEffectColor.onHit);
        }
        // Knockback only pushes toward +x, and only enemies whose x is greater than the trigger's.
        if (knockback > 0 && transform.position.x < enemy.transform.position.x)
        {
            enemy.OnProjectileKnockback(Vector3.right * knockback, 0);
        }
        TrackProjectile();
    }

    protected override void OnHitEnemy(EnemyBase enemy)
    {
        if (enabled)
        {
            OnHitEnemyResponse(enemy, damage);
        }
        base.OnHitEnemy(enemy);
    }

    /// <summary>
    /// Sets damage and knockback directly, bypassing the stats.
    /// </summary>
    public void Set(float damage, float knockback)
    {
        this.damage = damage;
        this.knockback = knockback;
    }
}

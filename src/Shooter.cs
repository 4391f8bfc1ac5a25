/*
 * Fires projectiles from a pool. Awake creates the pool from the prefab, Load fills in the stats
 * and pre-fills the pool, and Fire aims at a target and spawns a fan of projectiles, each given
 * the shared stats sheet and its direction. Load must run before firing so that damage, count and
 * knockback are final. Subclasses change how projectiles are spawned or aimed.
 */
using UnityEngine;

public class Shooter : ObjectPoolManager
{
    [SerializeField]
    protected ShooterStatsheet stats = new ShooterStatsheet();
    [SerializeField]
    protected GameObject projectilePrefab;
    protected ObjectPool projectilePool;
    [SerializeField]
    protected float projectileAngle = 4;

    public ShooterStatsheet GetStats()
    {
        return stats;
    }

    protected virtual void Awake()
    {
        projectilePool = CreateObjectPool(projectilePrefab);
        projectilePool.transform.localPosition = Vector3.zero;
    }

    public float GetFiringCooldown()
    {
        // Seconds between shots; for example, firerate 4 gives 0.25.
        return 1.0f / stats.firerate;
    }

    protected virtual GameObject GenerateProjectile(Vector3 direction, float angle)
    {
        GameObject obj = projectilePool.Instantiate(transform.position, Quaternion.identity);
        obj.GetComponent<Projectile>().stat = stats;
        obj.GetComponent<Projectile>().SetDirection(direction, angle);
        return obj;
    }

    public virtual int Fire(GameObject enemy)
    {
        return Fire(enemy.transform.position);
    }

    public virtual int Fire(Vector3 target)
    {
        if (projectilePrefab)
        {
            Vector3 direction = target - transform.position;
            // Flattens the aim onto the XY plane before normalizing, so a depth difference cannot
            // shorten the 2D direction.
            direction.Scale(new Vector3(1, 1, 0));
            direction.Normalize();

            return FireProjectile(stats.projectile, direction); 
        }
        return 1;
    }

    protected virtual int FireProjectile(int projectile, Vector3 direction)
    {
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        if (projectile == 1)
        {
            GenerateProjectile(direction, angle);
        }
        else
        {
            // Spreads shots projectileAngle degrees apart around the aim. For example, 3
            // projectiles at 4 degrees aimed at 0 fire at -4, 0 and 4 when stats.projectile is
            // also 3.
            angle = angle - projectileAngle * 0.5f * (stats.projectile - 1);
            for (int i = 0; i < projectile; ++i)
            {
                Vector2 p = Quaternion.Euler(0.0f, 0.0f, angle + i * projectileAngle) * Vector2.right;
                GenerateProjectile(p, angle + i * projectileAngle);
            }
        }

        return projectile;
    }

    protected virtual int GetProjectilePoolBaseCount()
    {
        // About 1.5 seconds' worth of projectiles, and at least 1. For example, firerate 2 with 3
        // projectiles prepares 9.
        return Mathf.Max(1, (int)(1.5f * stats.firerate * stats.projectile));
    }

    public virtual void Load()
    {
        stats.Load();

        // Load projectile stats
        stats.damage = stats.damage * StatDirectory.GetProjectileTotalDamage(stats.projectile);
        // Order matters. Damage is first scaled by the multiplier for the stored level, then the
        // level becomes an actual projectile count, and then damage is split across that count.
        stats.projectile = StatDirectory.GetProjectileCount(stats.projectile);
        stats.damage = stats.damage / stats.projectile;
        // Knockback per projectile shrinks with firerate and count. For example, knockback 6 at
        // firerate 2 with 3 projectiles adds 1 to the base.
        stats.knockback = ShooterStatsheet.baseKnockback + stats.knockback / stats.firerate / stats.projectile;

        projectilePool.Prepare(GetProjectilePoolBaseCount());
    }

    public virtual void Load(float playerDamage, HeroContent hero, int level)
    {
        // Uses the hero's stats for this level and scales damage by the player's damage, without
        // the per-projectile split.
        stats.Load(hero, level);
        stats.damage *= playerDamage;
        projectilePool.Prepare(GetProjectilePoolBaseCount());
    }
}

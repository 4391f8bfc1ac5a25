/*
 * Moves a pooled 2D projectile in a straight line each physics step and resolves its trigger
 * contacts. Enemies take damage, with a random critical, plus knockback and hit tracking; orbitals
 * are notified; leaving the "Bounds" area destroys the projectile through its PooledObject. The
 * shooter sets stat and direction after spawning it, and OnEnable resets the per-shot state so
 * that reused instances start fresh. Piercing projectiles survive hits but multiply their damage
 * by the piercing factor after each hit, and the destroyed flag stops further contact handling.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    [SerializeField]
    protected Rigidbody2D rigid;
    [SerializeField]
    private bool trackProjectileAcc = false;
    /// <summary>
    /// Per-shot copy of trackProjectileAcc. It is cleared on the first landed hit, so a shot adds
    /// to shotsLanded at most once.
    /// </summary>
    private bool trackProjectile;
    public float shotSpeed = 15.0f;
    [SerializeField]
    protected float rotationRate = 0.0f;
    [HideInInspector]
    public ShooterStatsheet stat;
    [SerializeField]
    protected Color dmgColor = Color.white;
    [SerializeField]
    protected Color critColor = new Color(1.0f, 0.15f, 0.35f);
    protected Vector2 direction;
    [SerializeField]
    protected float piercing = 0.0f;
    /// <summary>
    /// Compounds with each pierced hit. For example, piercing 0.5 gives full damage on the first
    /// enemy, half on the second and a quarter on the third.
    /// </summary>
    protected float piercingDmgMultiplier = 1.0f;
    private PooledObject pool;
    protected bool destroyed;

    private void Start()
    {
        pool = GetComponent<PooledObject>();
    }

    public bool IsPiercing()
    {
        return piercing > 0.0f;
    }

    protected virtual void OnEnable()
    {
        destroyed = false;
        piercingDmgMultiplier = 1.0f;
        trackProjectile = trackProjectileAcc;
    }

    public virtual void SetDirection(Vector3 direction)
    {
        // Turns the direction into a rotation angle in degrees; for example, (0,1) gives 90.
        SetDirection(direction, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
    }

    public virtual void SetDirection(Vector3 direction, float angle)
    {
        this.direction = direction;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    protected virtual void FixedUpdate()
    {
        // The direction should be unit length, so that the projectile travels shotSpeed units per
        // second.
        rigid.MovePosition(rigid.position + direction * (Time.fixedDeltaTime * shotSpeed));
        rigid.MoveRotation(rigid.rotation + rotationRate * Time.fixedDeltaTime);
    }

    public virtual void DestroyProjectile()
    {
        pool.Destroy();
        destroyed = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (destroyed)
        {
            return;
        }

        if (other.gameObject.CompareTag("Bounds"))
        {
            OnBoundsExit(other.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (destroyed)
        {
            return;
        }

        if (other.gameObject.CompareTag("Enemy"))
        {
            OnEnemyCollision(other.gameObject.GetComponent<EnemyBase>());
        }
        else if (other.gameObject.CompareTag("Orbital"))
        {
            OnOrbitalCollision(other.gameObject.GetComponent<Orbital>());
        }
        else if (other.gameObject.CompareTag("Border"))
        {
            OnBorderCollision(other.gameObject);
        }
    }

    protected bool GenerateCrit()
    {
        // critChance is compared on a percent scale.
        return Random.Range(0.0f, 99.0f) < stat.critChance;
    }

    protected void DamageEnemy(EnemyBase enemy, float damage, Color damageColor)
    {
        if (enemy.OnProjectileHit(damage))
        {
            // The damage text appears three quarters of the way from the projectile to the enemy's
            // center, and only when OnProjectileHit returns true.
            WorldCanvas.AddDamageText(transform.position + (enemy.GetCenterPosition() - transform.position) * 0.75f, (int)damage, damageColor);
        }
    }

    public virtual float GetDamage()
    {
        // Never drops below 1, so heavily pierced shots still deal 1 damage.
        return Mathf.Max(1.0f, stat.damage * piercingDmgMultiplier);
    }

    protected virtual void ApplyKnockback(EnemyBase enemy)
    {
        // Pushes only to the right, and only when the projectile is to the left of the enemy.
        if (stat.knockback > 0.0f && transform.position.x < enemy.transform.position.x)
        {
            enemy.OnProjectileKnockback(Vector3.right * stat.knockback, 0.0f);
        }
    }

    protected virtual void OnEnemyCollisionDestroyProjectile()
    {
        if (piercing > 0.0f)
        {
            piercingDmgMultiplier *= piercing;
        }
        else
        {
            DestroyProjectile();
        }
    }

    protected virtual void OnEnemyCollision(EnemyBase enemy)
    {
        // Damage is applied before the destroy step, so this hit uses the piercing multiplier from
        // before the hit. A crit multiplies that damage by critDamage.
        if (GenerateCrit())
        {
            if (trackProjectile)
            {
                GameplayStatistics.shotsCrit++;
            }
            DamageEnemy(enemy, GetDamage() * stat.critDamage, critColor);
        }
        else
        {
            DamageEnemy(enemy, GetDamage(), dmgColor);
        }
        
        ApplyKnockback(enemy);
        TrackProjectile();
        OnEnemyCollisionDestroyProjectile();
    }

    protected virtual void OnOrbitalCollision(Orbital orbital)
    {
        orbital.OnProjectileHit();
        TrackProjectile();
        OnEnemyCollisionDestroyProjectile();
    }

    protected virtual void OnBorderCollision(GameObject border)
    {

    }

    protected virtual void OnBoundsExit(GameObject bounds)
    {
        // Leaving the play bounds ends the shot.
        DestroyProjectile();
    }

    protected void TrackProjectile()
    {
        if (trackProjectile)
        {
            GameplayStatistics.shotsLanded++;
            trackProjectile = false;
        }
    }
}

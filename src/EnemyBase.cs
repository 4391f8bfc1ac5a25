/*
 * Core of an enemy: it routes Unity callbacks to the active state component and handles health,
 * damage, knockback, slows, damage over time, death and return to the pool. Each enable rescales
 * health for the current stage, resets per-life values, lets every state reset, then enters the
 * default state. Damage goes through OnDamaged into ApplyDamage, and reaching zero health switches
 * to the death state. The static count goes up on enable and down on disable, and the static
 * mobDamage scales all damage that passes through OnDamaged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
    [SerializeField] protected EnemyState defaultState;
    [SerializeField] protected EnemyDeathState deathState;
    public EnemyState activeState;

    [SerializeField] protected SimpleEquation healthFormula;
    protected EnemyHealthBar healthBar;
    [SerializeField] Vector3 healthBarOffset = new Vector3(0f, 1.2f, -0.1f);
    [SerializeField] Vector2 healthBarDimensions = new Vector2(0.8f, 0.06f);

    [HideInInspector] public float movementMultiplier = 1f;

    protected float totalHealth = 1f;
    protected float health = 1f;

    protected Animator anim;
    protected BoxCollider2D box;
    protected AudioSource audioSource;

    protected EnemyState[] states;

    protected StatusEffectColorManager colorManager;
    protected SlowManager slowManager;

    public static int count = 0;
    public static float mobDamage = 1f;

    /// <summary>
    /// The old state exits before the new one enters, and activeState is assigned only after entry,
    /// so during OnStateEnter activeState still points at the previous state; passing the current
    /// state exits and re-enters it.
    /// </summary>
    public void ChangeState(EnemyState state)
    {
        if (activeState != null)
        {
            activeState.OnStateExit();
        }
        state.OnStateEnter();
        activeState = state;
    }

    public EnemyHealthBar GetHealthBar()
    {
        return healthBar;
    }

    /// <summary>
    /// Returns the movement multiplier itself: 1 after enable, 0 after death, otherwise the last
    /// value given to SetMovementSpeed.
    /// </summary>
    public float GetSlowPercent()
    {
        return movementMultiplier;
    }

    private void Awake()
    {
        // Both managers are added at runtime on each Awake rather than taken from the prefab.
        colorManager = gameObject.AddComponent<StatusEffectColorManager>();
        slowManager = gameObject.AddComponent<SlowManager>();

        anim = GetComponent<Animator>();
        box = GetComponent<BoxCollider2D>();
        audioSource = GetComponent<AudioSource>();

        // All EnemyState components on this object are gathered once; each gets OnEnemyAwake here
        // and OnEnemyEnable on every enable.
        states = GetComponents<EnemyState>();

        foreach(EnemyState state in states)
        {
            state.OnEnemyAwake();
        }
    }

    PooledObject pool;
    private void Start()
    {
        pool = GetComponent<PooledObject>();
    }

    bool immune;
    /// <summary>
    /// Runs on the first activation and on each reuse from the pool.
    /// </summary>
    protected virtual void OnEnable()
    {
        count++;
        // Stops knockback and damage-over-time coroutines left over from a previous life.
        StopAllCoroutines();

        // Turns back on the collider that OnDeath disabled.
        box.enabled = true;

        // Stage 1 evaluates healthFormula at 0. Beyond stage 50 a multiplier of (1.75 + 0.25 *
        // floor(t))^t applies, with t = (stage - 1) / 50. For example, stage 51 gives t = 1 and a
        // factor of 2, and stage 101 gives t = 2 and 2.25^2 = 5.0625. The result is truncated to
        // an int.
        if(StageManager.GetStageNo() <= 50)
        {
            totalHealth = (int)healthFormula.GetY(StageManager.GetStageNo() - 1);
        }
        else
        {
            float t = (StageManager.GetStageNo() - 1) / 50f;
            totalHealth = (int)(healthFormula.GetY(StageManager.GetStageNo() - 1) * Mathf.Pow(1.75f + 0.25f * (int)t, t));
        }
        

        // Health, immunity and speed are reset before the states are told, so their OnEnemyEnable
        // sees fresh values.
        health = totalHealth;
        immune = false;
        movementMultiplier = 1f;

        foreach(EnemyState state in states)
        {
            state.OnEnemyEnable();
        }

        // If activeState still holds the state from a previous life, such as the death state,
        // ChangeState calls its exit before entering the default state.
        ChangeState(defaultState);
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (activeState != null)
        {
            activeState.OnStateTriggerEnter2D(other);
        }

        // The active state sees the trigger first. An ImmuneZone trigger then makes the enemy
        // immune to knockback and damage until it leaves that zone.
        if (other.tag.CompareTo("ImmuneZone") == 0)
        {
            immune = true;
        }
    }

    protected void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.CompareTo("ImmuneZone") == 0)
        {
            immune = false;
        }
    }

    private void Update()
    {
        if (activeState != null)
        {
            activeState.UpdateState();
        }    
    }

    public float GetTotalHealth()
    {
        return totalHealth;
    }

    public float GetCurrentHealth()
    {
        return health;
    }

    IEnumerator ApplyKnockback(Vector3 knockbackAmount, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        float timer = 0f;
        // Scaling by Vector2.one, which becomes (1, 1, 0), drops the z component.
        knockbackAmount = Vector3.Scale(knockbackAmount, Vector2.one);

        // No knockback happens once the enemy is right of the spawn origin; otherwise the push is
        // cut so that x stops at the origin.
        if (transform.position.x > Stage.spawnOrigin.x)
        {
            yield break;
        }

        if (transform.position.x + knockbackAmount.x > Stage.spawnOrigin.x)
        {
            knockbackAmount.x = Stage.spawnOrigin.x - transform.position.x;
        }

        // The duration grows with distance, and the deceleration solves d = v*t + a*t^2/2 so that
        // the motion covers the distance in that time. For 1 unit: time is 0.3 s, start speed is 4
        // and deceleration is 2 * (1 - 1.2) / 0.09 ≈ -4.44. The per-frame steps only approximate
        // this.
        float distance = knockbackAmount.magnitude;

        float time = 0.1f + distance * 0.2f;
        Vector3 direction = knockbackAmount.normalized;

        float velocity = 4f * Mathf.Pow(distance, 0.65f);
        float deceleration = 2f * (distance - velocity * time) / (time * time);

        while (timer < time)
        {
            transform.position += direction * (Time.deltaTime * velocity);
            velocity += deceleration * Time.deltaTime;
            timer += Time.deltaTime;

            yield return null;
        }
    }

    /// <summary>
    /// Immune enemies ignore knockback. Projectile and spell knockback use the same coroutine, and
    /// several can run at once and add up.
    /// </summary>
    public virtual void OnProjectileKnockback(Vector3 knockbackAmount, float delay = 0f)
    {
        if (immune == false)
        {
            StartCoroutine(ApplyKnockback(knockbackAmount, delay));
        }
    }

    public virtual void OnSpellKnockback(Vector3 knockbackAmount, float delay = 0f)
    {
        if (immune == false)
        {
            StartCoroutine(ApplyKnockback(knockbackAmount, delay));
        }
    }

    public virtual void SetMovementSpeed(float percent)
    {
        movementMultiplier = percent;
        anim.SetFloat("Movespeed", percent);

        if (activeState != null)
        {
            activeState.OnEnemySetMovementSpeed(percent);
        }
    }

    public void OnSlow(SlowEffect slow)
    {
        slowManager.OnSlow(slow);
    }

    public bool IsFrozen()
    {
        return slowManager.IsFrozen();
    }

    /// <summary>
    /// Tints the enemy once at the start, then runs numTicks ticks, each after tickRate seconds.
    /// Tint, sound and damage number appear only when OnDamaged reports that damage was taken.
    /// </summary>
    IEnumerator ApplyDoT(DoTEffect dot)
    {
        OnHitEffect(dot.statusEffectColor);

        int numTicks = dot.GetNumTicks();
        // Each tick deals at least 1 before mobDamage scaling; the damage number shows this
        // unscaled value, truncated to an int.
        float damage = Mathf.Max(1f, dot.damagePerTick);

        for (int i = 0; i < numTicks; i++)
        {
            yield return new WaitForSeconds(dot.tickRate);

            if (OnDamaged(damage))
            {
                OnHitEffect(dot.statusEffectColor);
                OnHitAudio();
                WorldCanvas.AddDamageText(GetCenterPosition(), (int)damage, dot.damageColor);
            }
        }
    }

    public void OnDoT(DoTEffect dot)
    {
        StartCoroutine(ApplyDoT(dot));
    }

    public void OnHitEffect(Color color)
    {
        colorManager.OnHitEffect(color);
    }

    public void OnFrozenEffect(float duration)
    {
        colorManager.OnFrozenEffect(duration);
    }

    public void OnSlowEffect(float duration)
    {
        colorManager.OnSlowEffect(duration);
    }

    public void OnHitAudio()
    {
        EnemyAudio.PlayOnHit();
    }

    /// <summary>
    /// The hit sound plays even when damage is refused; the hit tint shows only when damage was
    /// applied.
    /// </summary>
    public bool OnProjectileHit(float damage)
    {
        OnHitAudio();

        if(OnDamaged(damage))
        {
            OnHitEffect(StatusEffectColor.onHit);
            return true;
        }
        return false;
    }

    public virtual bool OnSpellHit(float damage)
    {
        OnHitAudio();

        if (OnDamaged(damage))
        {
            OnHitEffect(StatusEffectColor.onHit);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true only when a non-immune enemy with health above zero takes the hit. An immune
    /// enemy gets the immune tint and false, and an enemy already at zero returns false.
    /// </summary>
    protected bool ApplyDamage(float damage)
    {
        if (immune)
        {
            OnHitEffect(StatusEffectColor.onImmune);
            return false;
        }

        // Recorded before the health check, so overkill and hits on an enemy already at zero
        // health are counted as well.
        GameplayStatistics.damageDealt += (int)damage;

        if (health > 0)
        {
            health = Mathf.Max(health - damage, 0);

            if(health <= 0)
            {
                OnDeath();
            }
            else
            {
                // The health bar is created on the first hit that does not kill, so enemies that
                // are never hurt get none.
                if (healthBar == null)
                {
                    healthBar = WorldCanvas.AddEnemyHPBar(this, healthBarOffset, healthBarDimensions);
                }
                // For example, 30 health left of 120 gives a fill of 0.25.
                healthBar.SetFill(health / totalHealth);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Every hit routed through here, whether projectile, spell or damage over time, is multiplied
    /// by the static mobDamage.
    /// </summary>
    public virtual bool OnDamaged(float damage)
    {
        return ApplyDamage(damage * mobDamage);
    }

    /// <summary>
    /// Spawns the spark at the base's x, at the height of the enemy's collider centre.
    /// </summary>
    public virtual void OnBaseHit(int damage, bool particleEffects = true)
    {
        Base.TakeDamage(damage);

        if(particleEffects)
        {
            ParticlesManager.GenerateSpark(Vector2.right * Base.xPos + Vector2.up * (transform.position.y + box.offset.y));
        }
    }

    public bool IsDead()
    {
        // Counts as dead when the object is inactive in the hierarchy or the death state is
        // active.
        return !this.gameObject.activeInHierarchy || (activeState == deathState);
    }

    /// <summary>
    /// Zero speed and a disabled collider stop further movement and triggers. Stopping coroutines
    /// cancels this component's knockback and damage over time, then the death state is entered and
    /// the health bar is released.
    /// </summary>
    protected virtual void OnDeath()
    {
        movementMultiplier = 0f;
        box.enabled = false;

        StopAllCoroutines();
        ChangeState(deathState);

        if (healthBar != null)
        {
            healthBar.Destroy();
            healthBar = null;
        }
    }

    /// <summary>
    /// OnDespawn runs before the object goes back to the pool; the pool reference is fetched in
    /// Start.
    /// </summary>
    public void Despawn()
    {
        OnDespawn();
        pool.Destroy();
    }

    protected virtual void OnDespawn()
    {
        GameplayStatistics.mobsKilled++;
    }

    private void OnDisable()
    {
        count--;
    }

    public Vector3 GetCenterPosition()
    {
        return box.bounds.center;
    }

    public Vector3 GetBottomLocalPosition()
    {
        // Gives the bottom centre of the collider in local space: its offset moved down by half
        // its height.
        return box.offset + Vector2.down * (box.size.y * 0.5f);
    }

    public int GetGold(int stageNo)
    {
        // The gold reward comes from the death state.
        return deathState.GetGold(stageNo);
    }
}

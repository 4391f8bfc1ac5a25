using UnityEngine;

/// <summary>
/// Attacks the base every hitRate seconds from where the enemy stopped. The "Attack" animation
/// calls OnEnemyAttack, which hits the base or, with a projectile prefab, fires an EnemyProjectile.
/// Pushed back further than knockbackAllowance, the enemy walks again in moveState.
/// </summary>
public class EnemyAttackMoveState : EnemyState
{
    [SerializeField] protected int damage = 1;
    [SerializeField] protected float hitRate = 1f;
    [SerializeField] protected EnemyState moveState;
    [SerializeField] private float knockbackAllowance = 0.5f;
    [SerializeField] private GameObject projectilePrefab;

    protected float hitTimer;
    private float attackX;
    private ObjectPool projectilePool;

    public override void OnEnemyAwake()
    {
        base.OnEnemyAwake();
        projectilePool = WorldPool.Instantiate(projectilePrefab);
    }

    public override void OnStateEnter()
    {
        hitTimer = 0f;
        attackX = transform.position.x;
    }

    public override void UpdateState()
    {
        // Only trigger enters reach the states, so a push off the base is seen by position.
        if (transform.position.x - attackX > knockbackAllowance)
        {
            enemy.ChangeState(moveState);
        }
        else
        {
            UpdateAttack();
        }
    }

    protected virtual void UpdateAttack()
    {
        hitTimer += Time.deltaTime * enemy.movementMultiplier;
        if (hitTimer > hitRate)
        {
            anim.SetTrigger("Attack");
            hitTimer -= hitRate;
        }
    }

    /// <summary>
    /// Animation event. An attack still playing when the enemy was pushed away does nothing.
    /// </summary>
    public virtual void OnEnemyAttack()
    {
        if (enemy.activeState != this) return;

        if (projectilePool)
        {
            projectilePool.Instantiate(transform.position + new Vector3(box.offset.x, box.offset.y), Quaternion.identity)
                .GetComponent<EnemyProjectile>().damage = damage;
        }
        else
        {
            enemy.OnBaseHit(damage);
        }
    }
}

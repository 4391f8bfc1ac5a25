using UnityEngine;

/// <summary>
/// One behaviour of an enemy. States sit on the enemy's own object beside EnemyBase, which calls
/// these hooks; a state has no Awake or Update of its own.
/// </summary>
public abstract class EnemyState : MonoBehaviour
{
    protected EnemyBase enemy;
    protected Animator anim;
    protected BoxCollider2D box;

    public virtual void OnEnemyAwake()
    {
        enemy = GetComponent<EnemyBase>();
        anim = GetComponent<Animator>();
        box = GetComponent<BoxCollider2D>();
    }

    public virtual void OnEnemyEnable() { }

    public virtual void OnStateEnter() { }

    public virtual void OnStateExit() { }

    public virtual void UpdateState() { }

    public virtual void OnStateTriggerEnter2D(Collider2D other) { }

    public virtual void OnEnemySetMovementSpeed(float percent) { }
}

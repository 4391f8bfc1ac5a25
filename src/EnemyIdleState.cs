using UnityEngine;

/// <summary>
/// Stands still for idleTime, then goes on to nextState, which callers set right before entering.
/// Slows stretch the pause and a freeze holds it.
/// </summary>
public class EnemyIdleState : EnemyState
{
    public EnemyState nextState;
    [SerializeField] private float idleTime = 1f;

    private float timer;

    protected virtual void OnIdleEnter()
    {
        anim.SetTrigger("Idle");
    }

    public override void OnStateEnter()
    {
        timer = 0f;
        OnIdleEnter();
    }

    public override void UpdateState()
    {
        timer += Time.deltaTime * enemy.movementMultiplier;

        if (timer >= idleTime)
        {
            enemy.ChangeState(nextState);
        }
    }
}

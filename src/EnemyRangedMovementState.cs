using UnityEngine;

/// <summary>
/// Walks until it is within range of the base, at rangeX, then attacks from there.
/// </summary>
public class EnemyRangedMovementState : EnemyMovementState
{
    [SerializeField] private float rangeX = 0f;
    [SerializeField] private EnemyState rangedAttackState;

    public override void UpdateState()
    {
        if (transform.position.x <= rangeX)
        {
            enemy.ChangeState(rangedAttackState);
        }
        else
        {
            base.UpdateState();
        }
    }
}

using UnityEngine;

/// <summary>
/// Walks at movementSpeed (world units per second; negative x is toward the base) scaled by the
/// slow multiplier. Touching the base hands over to baseContactState.
/// </summary>
public class EnemyMovementState : EnemyState
{
    [SerializeField] protected Vector2 movementSpeed = new Vector2(-1f, 0f);
    [SerializeField] private EnemyState baseContactState;

    public override void UpdateState()
    {
        transform.position += (Vector3)movementSpeed * (enemy.movementMultiplier * Time.deltaTime);
    }

    public override void OnStateTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Base"))
        {
            enemy.ChangeState(baseContactState);
        }
    }
}

using UnityEngine;

/// <summary>
/// Eases the enemy from where it is back to retreatX over lerpTime, then goes on to nextState.
/// Subclasses adjust the target after calling the base OnStateEnter.
/// </summary>
public class EnemyLerpBackState : EnemyState
{
    [SerializeField] private float retreatX = 6f;
    [SerializeField] private float lerpTime = 1f;
    [SerializeField] private EnemyState nextState;

    protected Vector3 fromLerpPosition;
    protected Vector3 toLerpPosition;
    private float timer;

    public override void OnStateEnter()
    {
        timer = 0f;
        fromLerpPosition = transform.position;
        toLerpPosition = new Vector3(retreatX, fromLerpPosition.y, fromLerpPosition.z);
    }

    public override void UpdateState()
    {
        timer += Time.deltaTime;
        transform.position = Vector3.Lerp(fromLerpPosition, toLerpPosition, Mathf.SmoothStep(0f, 1f, timer / lerpTime));

        if (timer >= lerpTime)
        {
            enemy.ChangeState(nextState);
        }
    }
}

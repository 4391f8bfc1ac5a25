using UnityEngine;

/// <summary>
/// Vanishes and reappears at the destination chosen by Teleport before entering, then goes on to
/// nextState.
/// </summary>
public class LuciferTeleportState : EnemyState
{
    public EnemyState nextState;
    [SerializeField] private float teleportTime = 0.5f;
    [SerializeField] private float minTeleportY = -3f;
    [SerializeField] private float maxTeleportY = 3f;

    private Vector3 destination;
    private float timer;

    /// <summary>
    /// Back to the spawn line, at a random height.
    /// </summary>
    public void Teleport()
    {
        Teleport(Stage.spawnOrigin.x);
    }

    public void Teleport(float x)
    {
        destination = new Vector3(x, Random.Range(minTeleportY, maxTeleportY), transform.position.z);
    }

    public override void OnStateEnter()
    {
        timer = 0f;
        anim.SetTrigger("Teleport");
    }

    public override void UpdateState()
    {
        timer += Time.deltaTime;
        if (timer >= teleportTime)
        {
            transform.position = destination;
            enemy.ChangeState(nextState);
        }
    }
}

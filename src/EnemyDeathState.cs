using UnityEngine;

/// <summary>
/// Plays the death, drops the enemy's gold (and a crate when dropCrate is set) and returns the
/// enemy to its pool despawnTime seconds later.
/// </summary>
public class EnemyDeathState : EnemyState
{
    [SerializeField] private SimpleEquation goldFormula;
    [SerializeField] private bool dropCrate;
    [SerializeField] private float despawnTime = 1f;

    private bool despawning;
    private float despawnTimer;

    /// <summary>
    /// Takes a 1-based stage number; the formula is 0-based like the health formula.
    /// </summary>
    public int GetGold(int stageNo)
    {
        return (int)goldFormula.GetY(stageNo - 1);
    }

    public override void OnStateEnter()
    {
        despawning = false;
        OnDeathEnter();
    }

    protected virtual void OnDeathEnter()
    {
        EnemyAudio.PlayOnDeath();
        anim.SetTrigger("Death");

        // The collider is already disabled, so the drop point comes from its offset.
        Vector3 center = transform.position + new Vector3(box.offset.x, box.offset.y);
        GoldManager.GeneratePickup(center, Resource.GOLD, GetGold(StageManager.GetStageNo()));
        if (dropCrate)
        {
            GoldManager.GeneratePickup(center, Resource.CRATE, 1);
        }

        despawning = true;
        despawnTimer = 0f;
    }

    /// <summary>
    /// A timer rather than a coroutine, so a subclass stopping its coroutines cannot lose the
    /// despawn.
    /// </summary>
    public override void UpdateState()
    {
        if (despawning)
        {
            despawnTimer += Time.deltaTime;
            if (despawnTimer >= despawnTime)
            {
                despawning = false;
                enemy.Despawn();
            }
        }
    }
}

/*
 * Approach phase: the boss moves until its x reaches toChargePosition and snaps there. It then
 * enters the idle state with a chosen follow-up: summon with probability summonChance, otherwise
 * charge.
 */
using UnityEngine;

public class GatekeeperMovementState : EnemyMovementState
{
    [SerializeField] float toChargePosition = 7.5f;
    [SerializeField] EnemyIdleState nextState;
    [SerializeField] GatekeeperChargeState chargeState;
    [SerializeField] GatekeeperSummonState summonState;

    [SerializeField] float summonChance = 0.5f;

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        anim.SetBool("Move", true);
    }

    public override void UpdateState()
    {
        if (transform.position.x <= toChargePosition)
        {
            // Snapping to the line keeps the last frame's overshoot from leaving the boss left of
            // it.
            transform.position = new Vector3(toChargePosition, transform.position.y, transform.position.z);
            // A summonChance of 0.5 gives about an even split, and 0 always leads to the charge.
            if (Random.Range(0f, 1f) < summonChance)
            {
                nextState.nextState = summonState;
            }
            else
            {
                nextState.nextState = chargeState;
            }
            enemy.ChangeState(nextState);
        }
        else
        {
            base.UpdateState();
        }
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        anim.SetBool("Move", false);
    }
}

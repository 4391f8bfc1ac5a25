/*
 * Ranged movement with the move animation on. Leaving it clears the attack state's frenzy counter,
 * so the next attack run starts at normal speed while the increased damage is kept.
 */
using UnityEngine;

public class LuciferMovementState : EnemyRangedMovementState
{
    [SerializeField] LuciferAttackState attackState;

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        anim.SetBool("Move", true);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        anim.SetBool("Move", false);
        attackState.ResetFrenzy();
    }
}

/*
 * Wind-up before the charge: triggers the charge animation and, once chargeTime has passed, moves
 * to charged movement.
 */
using UnityEngine;

public class GatekeeperChargeState : EnemyState
{
    [SerializeField] float chargeTime = 3f;

    [SerializeField] GatekeeperChargedMovementState nextState;

    float chargeTimer;

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        anim.SetTrigger("Charge");

        chargeTimer = 0f;
    }

    public override void UpdateState()
    {
        // The timer is scaled by the movement multiplier, so at 0.5 a 3 s charge takes 6 s, and a
        // multiplier of 0 holds it.
        chargeTimer += Time.deltaTime * enemy.movementMultiplier;

        if(chargeTimer > chargeTime)
        {
            enemy.ChangeState(nextState);
        }
    }
}

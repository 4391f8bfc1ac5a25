/*
 * Charging run. A Base impact deals impactDamage, shakes the camera and flips the vertical
 * direction. The boss then enters the idle state, whose follow-up is set to the attack state. A
 * Border contact only flips the vertical direction.
 */
using UnityEngine;

public class GatekeeperChargedMovementState : EnemyMovementState
{
    [SerializeField] int impactDamage = 20;
    [SerializeField] EnemyIdleState nextState;
    [SerializeField] GatekeeperAttackState attackState;

    [SerializeField] CameraShakeParameters cameraShake;

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        anim.SetBool("Move", true);
    }

    public override void OnStateTriggerEnter2D(Collider2D other)
    {
        GameObject g = other.gameObject;
        if (g.CompareTag("Base"))
        {
            enemy.OnBaseHit(impactDamage);
            CameraShaker.Shake(cameraShake);

            movementSpeed.y *= -1f;

            // Other Gatekeeper states also point this idle state at summon or charge, so the
            // follow-up is set each time just before entering it.
            nextState.nextState = attackState;

            enemy.ChangeState(nextState);
            return;
        }

        if (g.CompareTag("Border"))
        {
            movementSpeed.y *= -1f;
        }
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        anim.SetBool("Move", false);
    }
}

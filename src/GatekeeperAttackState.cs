/*
 * Melee attack driven by animation events: OnGatekeeperAttack deals damage and shakes the camera,
 * and OnGatekeeperAttackAnimEnd moves to nextState. If the boss is pushed right by more than
 * knockbackAllowance from where the attack began, it switches to the charge state.
 */
using UnityEngine;

public class GatekeeperAttackState : EnemyState
{
    [SerializeField] EnemyState nextState;
    [SerializeField] GatekeeperChargeState chargeState;
    [SerializeField] protected float knockbackAllowance = 0.5f;
    [SerializeField] int damage = 10;

    protected float attackPosition;

    [SerializeField] CameraShakeParameters cameraShake;

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        anim.SetBool("Attack", true);
        attackPosition = transform.position.x;
    }

    public override void UpdateState()
    {
        // For example, with the attack begun at x 2 and an allowance of 0.5, being pushed to 2.6
        // starts the charge while 2.4 does not; moving left never does.
        if (transform.position.x > attackPosition && transform.position.x - attackPosition > knockbackAllowance)
        {
            enemy.ChangeState(chargeState);
        }
    }

    public void OnGatekeeperAttack()
    {
        enemy.OnBaseHit(damage);
        CameraShaker.Shake(cameraShake);
    }

    public void OnGatekeeperAttackAnimEnd()
    {
        enemy.ChangeState(nextState);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        anim.SetBool("Attack", false);
    }
}

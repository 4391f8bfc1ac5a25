/*
 * Frenzy attack paced by animation events. Each end of the attack animation adds to a counter, and
 * re-entry raises the animation speed to speedIncrement to the power of that counter. Below
 * frenzyCount, it calls Teleport with the current x and returns to this state. At frenzyCount, the
 * speed resets, damage grows by the base damage, and the teleport leads back to the move state.
 */
using UnityEngine;

public class LuciferAttackState : EnemyAttackMoveState
{
    [SerializeField] LuciferTeleportState teleportState;
    [SerializeField] int frenzyCount = 10;
    [SerializeField] float speedIncrement = 1.5f;

    int frenzyCounter, frenziedDamage;
    float speed = 1f;

    public override void OnEnemyAwake()
    {
        base.OnEnemyAwake();
        // Frenzied damage starts at the base damage.
        frenziedDamage = damage;
        frenzyCounter = 0;
    }

    /// <summary>
    /// A boss reused from the pool starts again at its base damage.
    /// </summary>
    public override void OnEnemyEnable()
    {
        base.OnEnemyEnable();
        frenziedDamage = damage;
        frenzyCounter = 0;
    }

    public void ResetFrenzy()
    {
        frenzyCounter = 0;
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        anim.SetTrigger("Attack");
        // For example, speedIncrement 1.5 and a counter of 2 give speed 2.25, which is then
        // multiplied by the movement multiplier.
        SetSpeed(Mathf.Pow(speedIncrement, frenzyCounter));
    }

    void SetSpeed(float speed)
    {
        this.speed = speed;
        anim.SetFloat("Speed", speed * enemy.movementMultiplier);
    }

    /// <summary>
    /// Keeps the frenzy speed when slowed: speed 2.25 at 50% sets the animator to 1.125.
    /// </summary>
    public override void OnEnemySetMovementSpeed(float percent)
    {
        anim.SetFloat("Speed", speed * percent);
    }

    public void OnLuciferAttack()
    {
        enemy.OnBaseHit(frenziedDamage);
    }

    public void OnLuciferAttackAnimEnd()
    {
        frenzyCounter++;
        if (frenzyCounter >= frenzyCount)
        {
            SetSpeed(1f);
            // With damage 5, each hit deals 10 after the first full frenzy and 15 after the
            // second, until an enable resets it.
            frenziedDamage += damage;
            frenzyCounter = 0;

            teleportState.Teleport();
            teleportState.nextState = moveState;
        }
        else
        {
            teleportState.Teleport(transform.position.x);
            // At this point activeState is this attack state, so the teleport returns here and
            // OnStateEnter applies the raised speed.
            teleportState.nextState = enemy.activeState;
        }

        enemy.ChangeState(teleportState);
    }

    /// <summary>
    /// Attacks come from the animation events rather than a timer.
    /// </summary>
    protected override void UpdateAttack()
    {
        // Do nothing
    }
}

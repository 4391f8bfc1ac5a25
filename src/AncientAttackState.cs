/*
 * Attacks the base at a slowing pace, with damage that grows exponentially. Each landed hit raises
 * the streak, which lengthens the wait before the next attack trigger, raises the damage exponent
 * and enlarges the camera shake. The streak goes back to one each time the state is entered.
 */
using UnityEngine;

public class AncientAttackState : EnemyAttackMoveState
{
    [SerializeField] CameraShakeParameters baseCameraShake;
    [SerializeField] CameraShakeParameters addCameraShake;

    private int hitStreak = 1;

    private CameraShakeParameters cameraShake = new CameraShakeParameters();

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        hitTimer = hitRate; // make the enemy attack the base right away
        hitStreak = 1;
    }

    protected override void UpdateAttack()
    {
        hitTimer += Time.deltaTime;
        // The wait scales with the streak: with hitRate 1 and a streak of 3, the attack fires once
        // more than 3 seconds have built up, and subtracting instead of zeroing keeps the
        // overshoot.
        if (hitTimer > hitRate * hitStreak)
        {
            anim.SetTrigger("Attack");
            hitTimer -= hitRate * hitStreak;
        }
    }

    public override void OnEnemyAttack()
    {
        // Damage is raised to the power of the streak, so damage 2 at streak 3 deals 8, and the
        // float result is truncated to an int.
        enemy.OnBaseHit((int)Mathf.Pow(damage, hitStreak));

        // larger camera shakes for higher hit streaks
        cameraShake.shakeAmount = baseCameraShake.shakeAmount + addCameraShake.shakeAmount * (hitStreak - 1);
        cameraShake.shakeDecay = baseCameraShake.shakeDecay + addCameraShake.shakeDecay * (hitStreak - 1);
        cameraShake.shakeDuration = baseCameraShake.shakeDuration + addCameraShake.shakeDuration * (hitStreak - 1);

        CameraShaker.Shake(cameraShake);

        hitStreak += 1;
    }
}

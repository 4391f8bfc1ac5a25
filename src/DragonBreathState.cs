/*
 * Breath attack. Entry shows the breath effect object and triggers the attack animation. The base
 * then takes breathDamage every hitRate seconds, with a camera shake and no spark particles, until
 * breathTime passes and the dragon returns to its movement state. Exit hides the effect.
 */
using UnityEngine;

public class DragonBreathState : EnemyState
{
    [SerializeField] int breathDamage = 10;
    [SerializeField] float hitRate = 1f;
    [SerializeField] float breathTime = 3f;

    [SerializeField] DragonMovementState nextState;

    float hitTimer;
    float breathTimer;

    [SerializeField] Animator breathAnim;

    [SerializeField] CameraShakeParameters cameraShake;

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        breathAnim.gameObject.SetActive(true);
        anim.SetTrigger("Attack");

        hitTimer = 0f;
        breathTimer = 0f;
    }

    public override void UpdateState()
    {
        breathTimer += Time.deltaTime;
        hitTimer += Time.deltaTime;

        if(hitTimer > hitRate)
        {
            enemy.OnBaseHit(breathDamage, false);
            CameraShaker.Shake(cameraShake);
            // The hit check runs before the end check. With hitRate 1 and breathTime 3, hits land
            // as the timers pass 1, 2 and 3 seconds, and the last one comes in the same frame as
            // the state change.
            hitTimer -= hitRate;
        }

        if (breathTimer > breathTime)
        {
            enemy.ChangeState(nextState);
        }
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        breathAnim.gameObject.SetActive(false);
    }
}

/*
 * Moves the boss while it bounces vertically. Touching a Border trigger flips the vertical speed,
 * and leaving the minY..maxY band turns it back toward the band. Touching the Base deals
 * impactDamage, shakes the camera and hands over to nextState; subclasses extend OnBaseHit.
 */
using UnityEngine;

public class BossMovementState : EnemyMovementState
{
    [SerializeField] float minY = -3.5f;
    [SerializeField] float maxY = 3.5f;

    [SerializeField] protected int impactDamage = 1;

    [SerializeField] protected EnemyState nextState;
    [SerializeField] CameraShakeParameters cameraShake;

    protected virtual void OnBaseHit()
    {
        enemy.OnBaseHit(impactDamage);
        CameraShaker.Shake(cameraShake);
        enemy.ChangeState(nextState);
    }

    public override void OnStateTriggerEnter2D(Collider2D other)
    {
        GameObject g = other.gameObject;
        if (g.CompareTag("Base"))
        {
            OnBaseHit();
            // Returning here stops a Base contact from also flipping the direction.
            return;
        }

        if (g.CompareTag("Border"))
        {
            movementSpeed.y *= -1f;
        }
    }

    public override void UpdateState()
    {
        base.UpdateState();

        // Abs is used rather than flipping, so the speed cannot toggle on every frame while the
        // boss is still outside the band.
        if (transform.position.y < minY)
        {
            movementSpeed.y = Mathf.Abs(movementSpeed.y);
        }
        else if (transform.position.y > maxY)
        {
            movementSpeed.y = -Mathf.Abs(movementSpeed.y);
        }
    }
}

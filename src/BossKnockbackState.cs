/*
 * Sets the lerp target knockbackDistance to the right of the lerp start, replacing the target set
 * by the base entry, and plays the hit animation.
 */
using UnityEngine;

public class BossKnockbackState : EnemyLerpBackState
{
    [SerializeField] float knockbackDistance = 1f;

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        anim.SetTrigger("Hit");

        toLerpPosition = fromLerpPosition + Vector3.right * knockbackDistance;
    }
}

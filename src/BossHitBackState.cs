/*
 * After the inherited lerp-back setup, moves the target height to the other side of y = -0.75, so
 * a boss that is high retreats low and one that is low retreats high, and plays the hit animation.
 */
using UnityEngine;

public class BossHitBackState : EnemyLerpBackState
{
    public override void OnStateEnter()
    {
        base.OnStateEnter();
        // For example, a target y of 0 becomes a random y in -3..-0.75, and a target y of -2
        // becomes a random y in -0.75..1.5.
        if(toLerpPosition.y > -0.75f)
        {
            toLerpPosition = new Vector3(toLerpPosition.x, Random.Range(-3f, -0.75f), toLerpPosition.z);
        }
        else
        {
            toLerpPosition = new Vector3(toLerpPosition.x, Random.Range(-0.75f, 1.5f), toLerpPosition.z);
        }
        anim.SetTrigger("Hit");
    }
}

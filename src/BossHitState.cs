/*
 * An idle state that plays the hit animation on entry and otherwise keeps the inherited idle
 * behaviour.
 */
using UnityEngine;

public class BossHitState : EnemyIdleState
{
    protected override void OnIdleEnter()
    {
        anim.SetTrigger("Hit");
    }
}

/*
 * After the inherited lerp-back setup, moves the target height across y = -0.75: a target above it
 * gets a y in -3..-0.75 and any other gets a y in -0.75..1.5. No hit animation plays.
 */
using UnityEngine;

public class DragonLerpBackState : EnemyLerpBackState
{
    public override void OnStateEnter()
    {
        base.OnStateEnter();
        if (toLerpPosition.y > -0.75f)
        {
            toLerpPosition = new Vector3(toLerpPosition.x, Random.Range(-3f, -0.75f), toLerpPosition.z);
        }
        else
        {
            toLerpPosition = new Vector3(toLerpPosition.x, Random.Range(-0.75f, 1.5f), toLerpPosition.z);
        }
    }
}

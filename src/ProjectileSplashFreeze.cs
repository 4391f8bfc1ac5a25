/*
 * Applies the freeze slow to each splashed enemy. SetFreeze copies only the duration, so the other
 * fields keep their inspector values.
 */
using UnityEngine;

public class ProjectileSplashFreeze : ProjectileSplashResponse
{
    [SerializeField]
    private SlowEffect freeze;

    public override void OnSplashResponse(EnemyBase enemy)
    {
        enemy.OnSlow(freeze);
    }

    public void SetFreeze(SlowEffect freeze)
    {
        this.freeze.duration = freeze.duration;
    }
}

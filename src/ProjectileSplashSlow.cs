/*
 * Applies a slow to each splashed enemy. SetSlow copies only the percent, so the other fields keep
 * their inspector values.
 */
using UnityEngine;

public class ProjectileSplashSlow : ProjectileSplashResponse
{
    [SerializeField]
    private SlowEffect slow;

    public override void OnSplashResponse(EnemyBase enemy)
    {
        enemy.OnSlow(slow);
    }

    public void SetSlow(SlowEffect slow)
    {
        this.slow.percent = slow.percent;
    }
}

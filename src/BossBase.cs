using UnityEngine;

/// <summary>
/// Bosses take damage scaled by the boss damage skill instead of the mob one, and count as bosses
/// killed instead of mobs.
/// </summary>
public class BossBase : EnemyBase
{
    public static float bossDamage = 1f;

    public override bool OnDamaged(float damage)
    {
        return ApplyDamage(damage * bossDamage);
    }

    protected override void OnDespawn()
    {
        GameplayStatistics.bossesKilled++;
    }
}

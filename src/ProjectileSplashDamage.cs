/*
 * Deals a fixed splash damage to each enemy in the area except the one hit directly, which already
 * took the projectile's own damage. It shows damage text the same way Projectile does.
 */
using UnityEngine;

public class ProjectileSplashDamage : ProjectileSplashResponse
{
    [SerializeField]
    private float damage = 1;
    [SerializeField]
    private Color damageColor = Color.white;

    public override void OnSplashResponse(EnemyBase enemy)
    {
        if (enemy != splashedEnemy)
        {
            if (enemy.OnProjectileHit(damage))
            {
                WorldCanvas.AddDamageText(transform.position + (enemy.GetCenterPosition() - transform.position) * 0.75f, (int)damage, damageColor);
            }
        }
    }

    public void SetDamage(float damage)
    {
        this.damage = damage;
    }
}

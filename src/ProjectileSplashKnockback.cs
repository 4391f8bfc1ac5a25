/*
 * Pushes splashed enemies to the right and flashes the hit color, but only enemies to the right of
 * the splash. SetKnockback overrides the inspector default.
 */
using UnityEngine;

public class ProjectileSplashKnockback : ProjectileSplashResponse
{
    [SerializeField]
    private float knockback = 1;

    public override void OnSplashResponse(EnemyBase enemy)
    {
        if (transform.position.x < enemy.transform.position.x)
        {
            enemy.OnProjectileKnockback(Vector3.right * knockback, 0.0f);
            enemy.OnHitEffect(StatusEffectColor.onHit);
        }
    }

    public void SetKnockback(float knockback)
    {
        this.knockback = knockback;
    }
}

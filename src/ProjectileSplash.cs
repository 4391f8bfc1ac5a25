/*
 * Runs the splash area of a splash projectile. OnSplash enables the circular trigger and tells
 * each response which enemy was hit directly. Every collider that then enters the area is passed
 * to all responses. OnEnable disables the area again, so a reused projectile starts without a live
 * splash.
 */
using UnityEngine;

public class ProjectileSplash : MonoBehaviour
{
    [SerializeField]
    private SplashProjectile projectile;
    [SerializeField]
    private CircleCollider2D splashArea;
    [SerializeField]
    private ProjectileSplashResponse[] splashResponse = new ProjectileSplashResponse[1];
    private EnemyBase splashedEnemy;
    private bool splashed;

    private void OnEnable()
    {
        splashed = false;
        splashArea.enabled = false;
        splashedEnemy = null;
    }

    public void OnSplash(EnemyBase enemy)
    {
        splashArea.enabled = true;
        splashedEnemy = enemy;

        for (int i = 0; i < splashResponse.Length; ++ i)
        {
            splashResponse[i].OnSplash(enemy);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any contact marks the splash as done, even a collider without EnemyBase, which the
        // responses then skip.
        splashed = true;
        OnSplashResponse(other.GetComponent<EnemyBase>());
    }

    private void OnSplashResponse(EnemyBase enemy)
    {
        if (enemy != null)
        {
            for (int i = 0; i < splashResponse.Length; ++i)
            {
                splashResponse[i].OnSplashResponse(enemy);
            }
        }
    }

    private void Update()
    {
        // Destruction is deferred to Update so that the area's trigger contacts are handled first.
        // Piercing projectiles keep flying.
        if (splashed && !projectile.IsPiercing())
        {
            projectile.DestroyProjectile();
        }
    }
}

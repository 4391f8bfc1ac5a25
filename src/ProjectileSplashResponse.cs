/*
 * Base for splash effects. It remembers the directly hit enemy, clears it on enable for pooled
 * reuse and declares the per-enemy response.
 */
using UnityEngine;

public abstract class ProjectileSplashResponse : MonoBehaviour
{
    protected EnemyBase splashedEnemy;

    private void OnEnable()
    {
        splashedEnemy = null;
    }

    public void OnSplash(EnemyBase enemy)
    {
        splashedEnemy = enemy;
    }

    public abstract void OnSplashResponse(EnemyBase enemy);
}

using UnityEngine;

/// <summary>
/// Removes an animation object when its clip ends: AutoDestroy is the clip's last event. Pooled
/// objects go back to their pool.
/// </summary>
public class AnimAutoDestroy : MonoBehaviour
{
    public void AutoDestroy()
    {
        PooledObject pool = GetComponent<PooledObject>();
        if (pool)
        {
            pool.Destroy();
        }
        else
        {
            Destroy(gameObject);
        }
    }
}

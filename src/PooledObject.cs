/*
 * Links an object to its ObjectPool so Destroy returns it there instead of destroying it.
 */
using UnityEngine;

public class PooledObject : MonoBehaviour
{
    ObjectPool pool;

    public void SetObjectPool(ObjectPool pool)
    {
        this.pool = pool;
    }

    public void Destroy()
    {
        pool.Destroy(gameObject);
    }
}

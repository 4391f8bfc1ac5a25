using UnityEngine;

public abstract class ObjectPoolManager : MonoBehaviour
{
    protected ObjectPool CreateObjectPool(GameObject prefab)
    {
        if (prefab == null) return null;

        // Creates a child object named after the prefab with an ObjectPool using that prefab; a
        // null prefab yields no pool and returns null.
        GameObject go = new GameObject();
        go.name = prefab.name + " Pool";
        go.transform.SetParent(transform);
        ObjectPool pool = go.AddComponent<ObjectPool>();
        pool.SetPrefab(prefab);
        return pool;
    }
}

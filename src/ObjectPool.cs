/*
 * Reuses instances of one prefab. New objects are created inactive under the pool with a
 * PooledObject pointing back here. Instantiate(position, rotation) hands one out and moves it to
 * activePool; Destroy deactivates it and moves it back to inactivePool. The pool grows by one
 * whenever a request finds no inactive object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    [SerializeField] private GameObject prefab;
    private List<GameObject> activePool = new List<GameObject>();
    private List<GameObject> inactivePool = new List<GameObject>();

    public void SetPrefab(GameObject prefab)
    {
        // Only the first prefab is kept; later calls are ignored once one is set, including the
        // serialized one.
        if (this.prefab == null)
        {
            this.prefab = prefab;
        }
    }

    private int GetPoolCount()
    {
        return activePool.Count + inactivePool.Count;
    }

    public void Prepare(int count)
    {
        // Tops up to a total rather than adding count, e.g. 3 active plus 2 inactive with
        // Prepare(8) adds 3, while Prepare(4) adds none.
        count -= GetPoolCount();
        if (count > 0)
        {
            Add(count);
        }
    }

    public void Add(int count)
    {
        BatchInstantiate(count);
    }

    private void BatchInstantiate(int count)
    {
        for(int i = 0; i < count; i++)
        {
            Instantiate();
        }
    }

    private void Instantiate()
    {
        GameObject go = Instantiate(prefab, transform);
        go.SetActive(false);
        // The PooledObject lets the object return itself to this pool instead of being destroyed.
        go.AddComponent<PooledObject>().SetObjectPool(this);
        inactivePool.Add(go);
    }

    /// <summary>
    /// Creates one object if none are free, then always hands out index 0, the front of
    /// inactivePool.
    /// </summary>
    private int Fetch()
    {
        if (inactivePool.Count == 0)
        {
            Instantiate();
        }
        return 0;
    }

    public GameObject Instantiate(Vector3 position, Quaternion rotation)
    {
        int itemIndex = Fetch();
        GameObject go = inactivePool[itemIndex];
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        // Removed only after it is read and activated, so index 0 still points to the same object
        // here.
        inactivePool.RemoveAt(itemIndex);
        activePool.Add(go);
        return go;
    }

    public void Destroy(GameObject gameObject)
    {
        gameObject.SetActive(false);
        activePool.Remove(gameObject);
        inactivePool.Add(gameObject);
    }
}

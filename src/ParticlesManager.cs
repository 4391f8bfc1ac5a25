/*
 * Spawns spark and blood effects at world positions through static calls, each from a pool built
 * in Awake. The static instance is also set in Awake, so calling either method before this object
 * wakes has no instance to use.
 */
using UnityEngine;

/// <summary>
/// Pooled one-shot effects; the prefabs return themselves to the pool (PooledObjectTimedDestroy).
/// </summary>
public class ParticlesManager : ObjectPoolManager
{
    private static ParticlesManager instance;

    [SerializeField] private GameObject sparkPrefab;
    [SerializeField] private GameObject bloodPrefab;

    private ObjectPool sparkPool;
    private ObjectPool bloodPool;

    private void Awake()
    {
        instance = this;
        sparkPool = CreateObjectPool(sparkPrefab);
        bloodPool = CreateObjectPool(bloodPrefab);
    }

    public static void GenerateSpark(Vector3 position)
    {
        instance.sparkPool.Instantiate(position, Quaternion.identity);
    }

    public static void GenerateBlood(Vector3 position, float scale)
    {
        // Scale is uniform on all three axes, so 0.5 gives (0.5, 0.5, 0.5).
        instance.bloodPool.Instantiate(position, Quaternion.identity).transform.localScale = Vector3.one * scale;
    }
}

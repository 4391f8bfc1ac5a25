using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools that live in the world rather than under whoever spawns from them, so an explosion
/// outlives its projectile. One pool per prefab, shared by every caller.
/// </summary>
public class WorldPool : ObjectPoolManager {
  private static WorldPool instance;

  private Dictionary<GameObject, ObjectPool> pools = new Dictionary<GameObject, ObjectPool> ();

  private void Awake () {
    instance = this;
  }

  /// <summary>
  /// No prefab gives no pool.
  /// </summary>
  public static ObjectPool Instantiate (GameObject prefab) {
    if (prefab == null) return null;

    ObjectPool pool;
    if (!instance.pools.TryGetValue (prefab, out pool)) {
      pool = instance.CreateObjectPool (prefab);
      instance.pools.Add (prefab, pool);
    }
    return pool;
  }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool per enemy kind, found by the ID on each prefab's EnemyContent.
/// </summary>
public class EnemyPool : ObjectPoolManager
{
    /// <summary>
    /// Stored as ints on prefabs and states: add new kinds at the end.
    /// </summary>
    public enum ID
    {
        Gargoyle,
        Goblin,
        Skeleton,
        Archer,
        Gatekeeper,
        Lucifer,
        Dragon,
        Ancient
    }

    private static EnemyPool instance;

    [SerializeField] private EnemyContent[] enemies;
    [SerializeField] private AudioSource audioSource;

    private Dictionary<ID, ObjectPool> pools = new Dictionary<ID, ObjectPool>();
    private Dictionary<ID, EnemyContent> contents = new Dictionary<ID, EnemyContent>();

    private void Awake()
    {
        instance = this;
        foreach (EnemyContent enemy in enemies)
        {
            pools.Add(enemy.id, CreateObjectPool(enemy.gameObject));
            contents.Add(enemy.id, enemy);
        }
    }

    public static void Instantiate(StageWave wave, ID id)
    {
        foreach (Vector2 offset in wave.offsets)
        {
            instance.pools[id].Instantiate(Stage.spawnOrigin + (Vector3)offset, Quaternion.identity);
        }
    }

    public static void PlayBattlecry(ID id)
    {
        instance.audioSource.PlayOneShot(instance.contents[id].battleCryAudio.GetAudioClip());
    }
}

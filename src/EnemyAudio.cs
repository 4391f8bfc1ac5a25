/*
 * Gives static access to the enemy hit and death sounds through the last instance to run Awake.
 * Calls made before any Awake find no instance.
 */
using UnityEngine;

public class EnemyAudio : MonoBehaviour
{
    private static EnemyAudio instance = null;

    [SerializeField] private AudioSourceRandomClip hitAudio = null;
    [SerializeField] private AudioSourceRandomClip deathAudio = null;

    private void Awake()
    {
        instance = this;
    }

    public static void PlayOnHit()
    {
        instance.hitAudio.Play();
    }

    public static void PlayOnDeath()
    {
        instance.deathAudio.Play();
    }
}

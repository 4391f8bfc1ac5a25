/*
 * Holds an enemy's pool id and its set of random battle cry clips.
 */
using UnityEngine;

public class EnemyContent : MonoBehaviour
{
    public EnemyPool.ID id;
    public RandomAudioClip battleCryAudio;
}

/*
 * Plays its own assigned clip once at the base volume instead of the source's clip; with no clip
 * assigned it stays silent.
 */
using UnityEngine;

public class AudioSourceClip : AudioSourceComponent
{
    [SerializeField] private AudioClip audioClip = null;

    protected override void PlayAudio()
    {
        if (audioClip)
        {
            audioSource.PlayOneShot(audioClip, volume);
        }
    }
}

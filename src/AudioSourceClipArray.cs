/*
 * Plays one of several clips on an AudioSource, chosen by index.
 */
using UnityEngine;

public class AudioSourceClipArray : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource = null;
    [SerializeField] private AudioClip[] audioClip = new AudioClip[1];

    private AudioClip GetAudioClip(int index)
    {
        // Indexes past the end fall back to the last clip; for example, with 3 clips, index 7
        // plays clip 2.
        return audioClip[Mathf.Min(index, audioClip.Length - 1)];
    }

    public void Play(int index)
    {
        audioSource.PlayOneShot(GetAudioClip(index));
    }
}

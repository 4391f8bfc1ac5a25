/*
 * Base for the sound components: Play runs PlayAudio at once or after the inspector delay, and
 * subclasses override PlayAudio to choose what to play.
 */
using System.Collections;
using UnityEngine;

public class AudioSourceComponent : MonoBehaviour
{
    [SerializeField] protected AudioSource audioSource = null;
    [SerializeField] protected float volume = 1f;
    [SerializeField] private float delay = 0f;

    protected virtual void PlayAudio()
    {
        audioSource.PlayOneShot(audioSource.clip, volume);
    }

    private IEnumerator DelayedPlayAudio(float delay)
    {
        // Waits in real time, so the delay still passes when the time scale is 0.
        yield return new WaitForSecondsRealtime(delay);
        PlayAudio();
    }

    public void PlayDelayed(float delay)
    {
        StartCoroutine(DelayedPlayAudio(delay));
    }

    public void Play()
    {
        if (delay > 0f)
        {
            PlayDelayed(delay);
        }
        else {
            PlayAudio();
        }
    }
}

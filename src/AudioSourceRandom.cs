/*
 * Picks a clip at random from a list and plays it. It can optionally limit how often: while a
 * cooldown timer runs, further play requests are dropped.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class RandomAudioClip
{
    public AudioClip[] audioClip = new AudioClip[1];

    public AudioClip GetAudioClip()
    {
        // Uniform pick; the int overload of Range excludes its upper bound, so every entry can be
        // chosen, and the array needs at least one entry.
        return audioClip[Random.Range(0, audioClip.Length)];
    }
}

public class AudioSourceRandomClip : AudioSourceComponent
{
    [SerializeField] private RandomAudioClip audioClip = null;
    [SerializeField] private float cooldown = 0f;
    private Coroutine AudioCooldown;

    private IEnumerator WaitAudioCooldown()
    {
        // Waits in scaled time, so the cooldown does not run out while the time scale is 0.
        yield return new WaitForSeconds(cooldown);
        AudioCooldown = null;
    }

    private AudioClip GetAudioClip()
    {
        return audioClip.GetAudioClip();
    }

    protected override void PlayAudio()
    {
        if (cooldown > 0f)
        {
            if (AudioCooldown != null)
            {
                return;
            }
            else
            {
                audioSource.PlayOneShot(GetAudioClip(), volume);
                AudioCooldown = StartCoroutine(WaitAudioCooldown());
            }
        }
        else
        {
            audioSource.PlayOneShot(GetAudioClip(), volume);
        }
    }
}

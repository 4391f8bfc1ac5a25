/*
 * Controls an AudioSource with play, pause and volume fades, which coroutines drive in unscaled
 * time. At most one fade runs at a time: starting one stops the other, and a request for a fade
 * already running is ignored. The volume read in Awake is the target for fade-ins and for Play.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class AudioSourceController : MonoBehaviour
{
    [FormerlySerializedAs("bgmSource")]
    [SerializeField] private AudioSource audioSource = null;
    [SerializeField] private float fadeTime = 1f;
    private float sourceVolume = 1f;

    private Coroutine FadeInCoroutine;
    private Coroutine FadeOutCoroutine;

    private void Awake()
    {
        // Saved because fade-outs leave the source at 0, and Play restores this value.
        sourceVolume = audioSource.volume;
    }

    public bool IsPlaying()
    {
        return audioSource.isPlaying;
    }

    public void Play()
    {
        audioSource.volume = sourceVolume;
        audioSource.Play();
    }

    public void Pause()
    {
        audioSource.Pause();
    }

    public void UnPause()
    {
        audioSource.UnPause();
    }

    private IEnumerator DoFadeIn(bool fromZero)
    {
        float timer = 0f;
        // With fromZero false, the fade starts from the current volume, for example when resuming
        // a fade-out that was cut short.
        float volume = fromZero ? 0f : audioSource.volume;

        while (timer < fadeTime)
        {
            // Halfway through (timer 0.5 of a fadeTime of 1), a fade from zero reaches half of
            // sourceVolume.
            audioSource.volume = Mathf.Lerp(volume, sourceVolume, timer / fadeTime);
            timer += Time.unscaledDeltaTime;
            yield return null;
        }

        audioSource.volume = sourceVolume;
        FadeInCoroutine = null;
    }

    public void FadeIn(bool fromZero = true)
    {
        // Does nothing when the source is stopped or paused, so a source silenced by FadeOut must
        // be played or unpaused first.
        if (IsPlaying())
        {
            if (FadeInCoroutine == null)
            {
                if (FadeOutCoroutine != null)
                {
                    StopCoroutine(FadeOutCoroutine);
                    FadeOutCoroutine = null;
                }
                FadeInCoroutine = StartCoroutine(DoFadeIn(fromZero));
            }
        }
    }

    private IEnumerator DoFadeOut(bool pause)
    {
        float timer = 0f;
        float volume = audioSource.volume;

        while (timer < fadeTime)
        {
            audioSource.volume = Mathf.Lerp(volume, 0f, timer / fadeTime);
            timer += Time.unscaledDeltaTime;
            yield return null;
        }

        if (pause)
        {
            audioSource.Pause();
        }
        else
        {
            audioSource.Stop();
        }
        // The volume stays at 0 after a pausing fade-out, and UnPause keeps it there, so FadeIn is
        // needed after resuming.
        audioSource.volume = 0f;
        FadeOutCoroutine = null;
    }

    public void FadeOut(bool pause = false)
    {
        if (IsPlaying())
        {
            if (FadeOutCoroutine == null)
            {
                if (FadeInCoroutine != null)
                {
                    StopCoroutine(FadeInCoroutine);
                    FadeInCoroutine = null;
                }
                FadeOutCoroutine = StartCoroutine(DoFadeOut(pause));
            }
        }
    }
}

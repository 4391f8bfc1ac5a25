/*
 * Plays another sound component a set number of times instead of its own clip, waiting between
 * plays in scaled time. For example, 3 repeats 1 s apart play at 0, 1 and 2 s. With no target set
 * it does nothing.
 */
using System.Collections;
using UnityEngine;

public class AudioSourceRepeat : AudioSourceComponent
{
    [SerializeField] private int repeatCount = 1;
    [SerializeField] private float timeBetweenRepeats = 1f;
    [SerializeField] private AudioSourceComponent toRepeat = null;

    private IEnumerator RepeatAudio()
    {
        for (int i = 0; i < repeatCount; ++i)
        {
            toRepeat.Play();
            yield return new WaitForSeconds(timeBetweenRepeats);
        }
    }

    protected override void PlayAudio()
    {
        if (toRepeat)
        {
            StartCoroutine(RepeatAudio());
        }
    }
}

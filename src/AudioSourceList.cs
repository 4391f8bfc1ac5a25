/*
 * Plays its own source clip, then calls Play on every listed component, each of which applies its
 * own delay.
 */
using UnityEngine;

public class AudioSourceList : AudioSourceComponent
{
    [SerializeField] private AudioSourceComponent[] list = new AudioSourceComponent[1];

    protected override void PlayAudio()
    {
        base.PlayAudio();
        foreach (AudioSourceComponent toPlay in list)
        {
            toPlay.Play();
        }
    }
}

/*
 * Plays its sound, with any set delay, every time the object is enabled.
 */
using UnityEngine;

public class AudioSourceOnEnable : AudioSourceComponent
{
    private void OnEnable()
    {
        Play();
    }
}

/*
 * Groups the hero tab's sounds: a random clip for equipping a hero and a slot-unlock clip.
 */
using UnityEngine;

[System.Serializable]
public class HeroTabAudioClips
{
    public RandomAudioClip equipHero;
    public AudioClip slotUnlock;
}

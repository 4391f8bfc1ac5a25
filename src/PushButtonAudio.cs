/*
 * Plays a press sound on pointer down and a release sound on click, only while the linked button
 * is interactable. A click only fires when the release lands on the same object, so dragging off
 * plays just the press sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PushButtonAudio : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private Button button;
    [SerializeField] private AudioClip buttonDownClip;
    [SerializeField] private AudioClip buttonUpClip;

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        if (button.interactable) audioSource.PlayOneShot(buttonUpClip);
    }

    public void OnPointerDown(PointerEventData pointerEventData)
    {
        if (button.interactable) audioSource.PlayOneShot(buttonDownClip);
    }

}

/*
 * Shows the countdown screen through its CanvasEvents, then starts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class CountdownScreenHandler : MonoBehaviour
{
    [SerializeField] private CanvasEvents canvasEvent = null;
    [SerializeField] private CountdownScript countdown = null;

    public void OnCountdown()
    {
        canvasEvent.Enable();
        countdown.OnCountdown();
    }
}

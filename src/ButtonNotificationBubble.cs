/*
 * Each frame shows a count of 1 while the button is interactable, and 0 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonNotificationBubble : NotificationBubble
{
    [SerializeField] private Button button = null;

    private void Update()
    {
        SetNotificationCount(button.interactable ? 1 : 0);
    }
}

/*
 * Shows the state of a summon button: either a free label, or a cost label coloured by whether the
 * player has enough tickets, together with a notification count of 1 or 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class HeroSummonButton : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI costText;
    [SerializeField] TextMeshProUGUI freeText;
    [SerializeField] NotificationBubble notif;

    public void SetFree()
    {
        freeText.gameObject.SetActive(true);
        costText.gameObject.SetActive(false);
        notif.SetNotificationCount(1);
    }

    public void UpdateButton(int cost)
    {
        // A button that was showing the free label switches back to showing the cost.
        if (!costText.gameObject.activeInHierarchy)
        {
            costText.gameObject.SetActive(true);
            freeText.gameObject.SetActive(false);
        }
        
        // Example: with 5 tickets, a cost of 1 shows white with a badge and a cost of 10 shows red
        // with none.
        if (GameData.resource.data.ticket >= cost)
        {
            costText.color = Color.white;
            notif.SetNotificationCount(1);
        }
        else
        {
            costText.color = Color.red;
            notif.SetNotificationCount(0);
        }
    }
}

/*
 * Each frame shows the hero ticket count, raised to at least 1 while today's free summon is
 * unused.
 */
using UnityEngine;

public class HeroTicketNotificationBubble : NotificationBubble
{
    [SerializeField] private HeroSummonManager heroSummon = null;

    private void Update()
    {
        if (!GameData.dailies.data.freeSummoned)
        {
            SetNotificationCount(Mathf.Max(GameData.resource.data.ticket, 1));
        }
        else
        {
            SetNotificationCount(GameData.resource.data.ticket);
        }
    }
}

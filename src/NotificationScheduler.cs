/*
 * Rebuilds the pending local Android notifications. Each call cancels all existing ones, then
 * queues up to three reminders (daily quests, free hero summon, daily rewards), each only if its
 * feature is unlocked. All reminders fire at the next daily reset.
 */
using Assets.SimpleAndroidNotifications;
using System;
using UnityEngine;

public class NotificationScheduler : MonoBehaviour
{
    [SerializeField] private AttendanceRewardManager attendance;
    [SerializeField] private QuestList quest;
    [SerializeField] private HelperTab heroTab;

    public void ScheduleNotifications()
    {
        // Cancelling first keeps repeated calls from stacking duplicate reminders.
        NotificationManager.CancelAll();
        // One delay is computed and shared so all queued reminders fire at the same moment.
        TimeSpan resetDelay = GameData.dailies.data.GetTimeTillNextReset();
        ScheduleQuestNotification(resetDelay);
        ScheduleHeroSummonNotification(resetDelay);
        ScheduleAttendanceNotification(resetDelay);
    }

    private void ScheduleQuestNotification(TimeSpan delay)
    {
        if (quest.IsUnlocked())
        {
            NotificationManager.SendWithAppIcon(delay, "Days Bygone", "Daily Quests Available! Play Now!", Color.white, NotificationIcon.Clock);
        }
    }

    private void ScheduleAttendanceNotification(TimeSpan delay)
    {
        if (attendance.IsUnlocked())
        {
            NotificationManager.SendWithAppIcon(delay, "Days Bygone", "Daily Rewards Available! Collect Now!", Color.white, NotificationIcon.Clock);
        }
    }

    private void ScheduleHeroSummonNotification(TimeSpan delay)
    {
        if (heroTab.IsUnlocked())
        {
            NotificationManager.SendWithAppIcon(delay, "Days Bygone", "Free Hero Summon Available! Summon Now!", Color.white, NotificationIcon.Clock);
        }
    }
}

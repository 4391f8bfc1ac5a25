/*
 * Builds the achievement menu and keeps its notification count current. Awake loads the saved
 * achievement data, and Load then creates one AchievementUI row per achievement id, stacks the
 * rows down a scroll content rect and puts the number of claimable rows into the notification
 * bubble. The two OnUpdate overloads refresh one row or all rows afterwards. Resetting clears the
 * global statistics and the achievement levels, saves both and recounts the claimable rows. The
 * same saved data also holds the menu's own unlocked flag.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AchievementList : MonoBehaviour
{
    private AchievementDataManager data = new AchievementDataManager();
    [SerializeField]
    private AchievementDirectory directory;
    [SerializeField]
    private AchievementUI prefab;
    [SerializeField]
    private RectTransform rectContent;
    [SerializeField]
    private float initialAdvance = 0.0f;
    [SerializeField]
    private float advance;
    [SerializeField]
    private ResourceBar reBar;
    [SerializeField]
    private NotificationBubble notif;
    private List<AchievementUI> achievement = new List<AchievementUI>();
    private bool loaded = false;

    private void Awake()
    {
        data.Load();
    }

    /// <summary>
    /// Does nothing before Load, because the row list is still empty then. The id's value indexes
    /// the row list, which matches the order Load added the rows in. The count goes up only when
    /// OnSingleUpdate reports that the row has just become claimable.
    /// </summary>
    public void OnUpdate(ACHIEVEMENT id)
    {
        if (loaded)
        {
            if (achievement[(int)id].OnSingleUpdate())
            {
                notif.AddNotificationCount();
            }
        }
    }

    /// <summary>
    /// Recounts from scratch and replaces the bubble count, unlike the single-id overload, which
    /// only increments it.
    /// </summary>
    public void OnUpdate()
    {
        int unclaimed = 0;
        foreach (AchievementUI a in achievement)
        {
            if (a.OnUpdate())
            {
                unclaimed++;
            }
        }
        notif.SetNotificationCount(unclaimed);
    }

    public void ResetAchievementsData()
    {
        data.Reset();
        data.Save();
    }

    public void ResetAchievements()
    {
        // Statistics are cleared before the achievement levels, so OnReset refreshes each row
        // against zeroed counters.
        GameData.statistic.Reset();
        GameData.statistic.Save();
        ResetAchievementsData();

        int unclaimed = 0;
        foreach (AchievementUI a in achievement)
        {
            if (a.OnReset())
            {
                unclaimed++;
            }
        }
        notif.SetNotificationCount(unclaimed);
    }

    public void Load()
    {
        loaded = true;
        rectContent.sizeDelta = Vector2.up * initialAdvance;

        int unclaimed = 0;
        // One row per ACHIEVEMENT id; the directory must hold that many.
        for (int i = 0; i < (int)ACHIEVEMENT.NUM_ID; ++ i)
        {
            var ach = directory.Get(i);
            AchievementUI newAch = Instantiate(prefab);
            // Each row sits advance below the previous one, after an initialAdvance offset. For
            // example, with initialAdvance 10 and advance 100, row 2 is at y = -210. The content
            // height grows by advance per row so that the scroll area matches.
            newAch.transform.localPosition = new Vector3(0.0f, -initialAdvance + (i) * -advance, 0.0f);
            newAch.transform.SetParent(rectContent, false);

            if (newAch.SetContent(directory, data, ach))
            {
                unclaimed++;
            }
            newAch.Set(reBar, notif);
            achievement.Add(newAch);
            rectContent.sizeDelta += Vector2.up * advance;
        }

        notif.SetNotificationCount(unclaimed);
    }

    public bool IsUnlocked()
    {
        return data.data.unlocked;
    }

    public void SetUnlocked()
    {
        // Saves only when the flag changes from false to true.
        if (!data.data.unlocked)
        {
            data.data.unlocked = true;
            data.Save();
        }
    }

    private void Update()
    {
        // In a debug build, the O key resets all statistics and achievement progress while this menu
        // is active.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.O))
        {
            ResetAchievements();
        }
    }
}

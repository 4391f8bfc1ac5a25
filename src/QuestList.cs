/*
 * Keeps the daily quest slots: Awake reads the saved quest data, and Load draws new quests only
 * when the dailies save says none were generated yet, then refreshes the rows. Each quest stores
 * the relevant counter's value when drawn, so progress is the counter's growth since then, capped
 * at the target. Claiming pays the reward, counts the completion, updates the all-done flag and
 * saves.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily quest panel: three quests a day drawn from the directory, progress read from the
/// counters in the saves, rubies on claim.
/// </summary>
public class QuestList : MonoBehaviour
{
    /// <summary>
    /// Holds the saved slots plus the unlocked, viewed and completed flags that Generate and
    /// OnClaim rewrite.
    /// </summary>
    private QuestDataManager data = new QuestDataManager();
    [SerializeField]
    private QuestDirectory directory;
    /// <summary>
    /// One row per quest slot; a row's claim button calls OnClaim with its slot.
    /// </summary>
    [SerializeField]
    private QuestUI[] questUI = new QuestUI[QuestData.MAX_QUESTS];
    [SerializeField]
    private int reward = 10;
    [SerializeField]
    private ResourceBar reBar;
    [SerializeField]
    private NotificationBubble notif;
    [SerializeField]
    private AchievementList achievement;

    /// <summary>
    /// Data loads in Awake so IsUnlocked works before Load.
    /// </summary>
    private void Awake()
    {
        data.Load();
    }

    public bool IsUnlocked()
    {
        return data.data.unlocked;
    }

    public void SetUnlocked()
    {
        if (!data.data.unlocked)
        {
            data.data.unlocked = true;
            data.Save();
        }
    }

    public void Load()
    {
        // The dailies flag gates drawing, and Generate sets it after saving, so repeated Loads on
        // the same day keep the same quests.
        if (!GameData.dailies.data.generatedQuests)
        {
            Generate();
        }
        UpdateUI();
    }

    /// <summary>
    /// The dailies were reset just before, so new quests are drawn.
    /// </summary>
    public void OnDailyReset()
    {
        Load();
    }

    public void OnUpdate(QUEST id)
    {
        UpdateUI();
    }

    /// <summary>
    /// Draws three different kinds; each counts from the counter's value now.
    /// </summary>
    private void Generate()
    {
        List<int> kinds = new List<int>();
        // Fills the pool with every kind before NULL, so it starts with eight entries.
        for (int i = 0; i < (int)QUEST.NULL; i++)
        {
            kinds.Add(i);
        }

        for (int i = 0; i < QuestData.MAX_QUESTS; i++)
        {
            // Removing each pick draws without repeats; this needs MAX_QUESTS to be at most the
            // eight kinds.
            int kind = kinds[Random.Range(0, kinds.Count)];
            kinds.Remove(kind);
            QuestContent content = directory.Get(kind);
            // The target comes from the kind's curve at the best stage reached, floored to an int
            // and kept at least 1 (a curve value of 0.6 becomes 1).
            data.data.quest[i] = new QuestData.Quest()
            {
                id = content.id,
                countOffset = GetCounter(content.id),
                count = Mathf.Max(1, (int)content.count.GetY(GameData.statistic.data.maxStage)),
                reward = reward,
                completed = false
            };
        }
        // A fresh set is neither viewed nor fully completed.
        data.data.viewed = data.data.completed = false;
        data.Save();

        GameData.dailies.data.generatedQuests = true;
        GameData.dailies.Save();
    }

    private static int GetCounter(QUEST id)
    {
        switch (id)
        {
            case QUEST.KILL_MOBS: return GameData.statistic.data.mobsKilled;
            case QUEST.KILL_BOSSES: return GameData.statistic.data.bossesKilled;
            case QUEST.CLEAR_DAYS: return GameData.statistic.data.cumulativeStage;
            case QUEST.CAST_SPELLS: return GameData.statistic.data.spellsCasted;
            case QUEST.LAND_SHOTS: return GameData.statistic.data.shotsLanded;
            case QUEST.CRIT_SHOTS: return GameData.statistic.data.shotsCrit;
            case QUEST.SPEND_GOLD: return GameData.resource.data.goldSpent;
            case QUEST.UPGRADE_STATS: return GameData.statistic.data.statsUpgraded;
        }
        // Reached only for NULL, whose counter is zero.
        return 0;
    }

    private static int GetProgress(QuestData.Quest quest)
    {
        // With countOffset 120, counter 135 and count 10, progress is min(15, 10) = 10.
        return Mathf.Min(GetCounter(quest.id) - quest.countOffset, quest.count);
    }

    /// <summary>
    /// Empty slots (an old save may hold none) hide their row.
    /// </summary>
    private void UpdateUI()
    {
        int claimable = 0;
        for (int i = 0; i < questUI.Length; i++)
        {
            QuestData.Quest quest = data.data.quest[i];
            if (quest == null || quest.id == QUEST.NULL)
            {
                questUI[i].gameObject.SetActive(false);
            }
            else
            {
                questUI[i].gameObject.SetActive(true);
                // SetQuest's true result counts the row towards the notification bubble.
                if (questUI[i].SetQuest(directory.Get((int)quest.id), quest, GetProgress(quest)))
                {
                    claimable++;
                }
            }
        }
        notif.SetNotificationCount(claimable);
    }

    public void OnClaim(int slot)
    {
        QuestData.Quest quest = data.data.quest[slot];
        // The completed check stops a slot from paying twice.
        if (!quest.completed && GetProgress(quest) >= quest.count)
        {
            Shop.AddRuby(quest.reward);
            GameData.resource.Save();

            quest.completed = true;
            GameData.statistic.data.questsCompleted++;
            GameData.statistic.Save();
            achievement.OnUpdate(ACHIEVEMENT.QUESTS_COMPLETED);

            // Stays true only if every non-empty slot has been claimed.
            data.data.completed = true;
            foreach (QuestData.Quest q in data.data.quest)
            {
                if (q != null && q.id != QUEST.NULL && !q.completed)
                {
                    data.data.completed = false;
                }
            }
            data.Save();

            // The ruby animation starts from the claimed row's position.
            reBar.PurchaseAnim(questUI[slot].transform.position, quest.reward);
            UpdateUI();
        }
    }
}

/*
 * Drives one achievement row. SetContent binds the row to the directory, the shared saved data and
 * its content, and each refresh then compares a live counter from global game data with the target
 * for the current level. The stored level counts the rewards already claimed. Claiming pays rubies
 * from the directory's reward for that level, raises the level, saves and redraws the title and
 * the next reward. Each refresh returns whether the claim button is now interactable, which
 * AchievementList uses to count notifications.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AchievementUI : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI achievementTitle;
    [SerializeField]
    private Image achievementIcon;
    [SerializeField]
    private TextMeshProUGUI achievementReqText;
    [SerializeField]
    private TextMeshProUGUI achievementProgText;
    [SerializeField]
    private TextMeshProUGUI rewardText;
    [SerializeField]
    private Slider achievementProg;
    [SerializeField]
    private GameObject claimedGo;
    [SerializeField]
    private Button claimButton;
    private AchievementDirectory directory;
    private AchievementDataManager data;
    private AchievementContent content;
    private ResourceBar reBar;
    private NotificationBubble notif;

    public void Set(ResourceBar reBar, NotificationBubble notif)
    {
        this.reBar = reBar;
        this.notif = notif;
    }

    private int GetLevel()
    {
        // Gives 0 until SetContent has supplied the data manager. After that it is the saved
        // per-id level, which also counts the claimed tiers.
        if (data != null)
        {
            return data.data.achievement[(int)content.id];
        }
        return 0;
    }

    private int GetCount()
    {
        // Maps the achievement id to the running total it tracks. Ids without a case report 0 and
        // so never progress.
        switch (content.id)
        {
            case ACHIEVEMENT.MOBS_KILLED:
                return GameData.statistic.data.mobsKilled;
            case ACHIEVEMENT.BOSSES_KILLED:
                return GameData.statistic.data.bossesKilled;
            case ACHIEVEMENT.CAMPAIGN_DAYS:
                return GameData.statistic.data.maxStage;
            case ACHIEVEMENT.STATS_UPGRADED:
                return GameData.statistic.data.statsUpgraded;
            case ACHIEVEMENT.WEAPONS_DISCOVERED:
                return GameData.weapon.data.GetWeaponsDiscovered();
            case ACHIEVEMENT.HEROES_DISCOVERED:
                return GameData.hero.data.heroList.Count;
            case ACHIEVEMENT.QUESTS_COMPLETED:
                return GameData.statistic.data.questsCompleted;
            case ACHIEVEMENT.GOLD_ACCUMULATED:
                return GameData.resource.data.totalGold;
            case ACHIEVEMENT.ELIXIR_ACCUMULATED:
                return GameData.resource.data.totalElixir;
            case ACHIEVEMENT.REWIND_COUNT:
                return GameData.statistic.data.prestigeCount;
            case ACHIEVEMENT.SHOTS_FIRED:
                return GameData.statistic.data.shotsFired;
            case ACHIEVEMENT.SHOTS_CRIT:
                return GameData.statistic.data.shotsCrit;
            case ACHIEVEMENT.SHOTS_LANDED:
                return GameData.statistic.data.shotsLanded;
            case ACHIEVEMENT.SPELLS_CASTED:
                return GameData.statistic.data.spellsCasted;
            default:
                return 0;
        }
    }

    private void SetClaimed(bool claimed = true)
    {
        claimButton.interactable = !claimed;
        claimButton.gameObject.SetActive(!claimed);
        claimedGo.SetActive(claimed);
    }

    public void OnClaim()
    {
        // The reward is read at the level before the increment, so a claim at level 0 pays
        // GetReward(0), and OnLevelUp then shows GetReward(1) as the next reward.
        int reward = directory.GetReward(GetLevel());
        Shop.AddRuby(reward);
        GameData.resource.Save();

        data.data.achievement[(int)content.id]++;
        data.Save();

        // If the next tier is already complete, the button stays interactable and the notification
        // stays counted. Otherwise one pending notification is removed.
        if (!OnLevelUp())
        {
            notif.SubtractNotificationCount();
        }
        // The animation shows the reward just paid.
        reBar.PurchaseAnim(claimButton.transform.position, reward);
    }

    public bool OnReset()
    {
        SetClaimed(false);
        return OnLevelUp();
    }

    public bool OnUpdate()
    {
        return UpdateProgress();
    }

    public bool SetContent(AchievementDirectory directory, AchievementDataManager data, AchievementContent content)
    {
        this.directory = directory;
        this.data = data;
        this.content = content;

        achievementReqText.text = content.requirement;
        achievementIcon.sprite = content.icon;

        return OnLevelUp();
    }

    private bool OnLevelUp()
    {
        // Rebuilds the title and reward text for the current level. For example, level 2 shows the
        // name followed by a yellow 2. It then refreshes progress.
        int level = GetLevel();
        achievementTitle.text = content.name;
        if (level > 0)
        {
            achievementTitle.text += " <color=yellow>" + level + "</color>";
        }
        rewardText.text = "x" + (directory.GetReward(level));

        return UpdateProgress();
    }

    private bool UpdateProgress()
    {
        int count = GetCount();
        int level = GetLevel();
        // Progress is the count over the target for this level; for example, 30 kills against a
        // target of 50 gives 0.6 and the text 30/50. The slider clamps the value to its range, so
        // a count past the target still reads as full.
        achievementProg.value = (float)count / (float)content.GetCount(level);
        achievementProgText.text = count + "/" + content.GetCount(level);
        // Once the stored level reaches NUM_LEVELS the row shows claimed.
        if (data.data.achievement[(int)content.id] >= AchievementContent.NUM_LEVELS)
        {
            SetClaimed(true);
        }
        else
        {
            // Below the final level, the button is enabled exactly when the slider is full.
            claimButton.interactable = achievementProg.value >= 1.0f;
        }

        return claimButton.interactable;
    }

    public bool OnSingleUpdate()
    {
        // Short-circuits so that it returns true only for a row that is below the final level, was
        // not claimable before and becomes claimable on this refresh. This keeps OnUpdate(id) from
        // counting the same row twice.
        return data.data.achievement[(int)content.id] < AchievementContent.NUM_LEVELS && 
            !claimButton.interactable && UpdateProgress();
    }
}

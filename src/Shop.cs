/*
 * Runs the shop's tabs and shared resource helpers. Awake copies the achievement and quest lists
 * into static fields for the static helpers and loads the dailies. Start updates the social
 * scores, sets up each tab and switches to the default one, then loads locks and buttons,
 * schedules notifications and starts the queued unlock animations. SwitchTab slides the new tab in
 * and the old one out, in a direction set by tab order, and swaps the resource bar. The static Add
 * and Spend methods update GameData and notify achievements or quests.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Shop : MonoBehaviour
{
    public enum Tab
    {
        /// <summary>
        /// MAX_TAB serves both as the number of tabs and as the "no tab open" value.
        /// </summary>
        PLAYER, SPELL, WEAPON, HELPER, TREE, MAX_TAB
    }
    
    [SerializeField]
    private TextMeshProUGUI headerText;
    [SerializeField]
    private FadeScript headerLerp;
    [SerializeField]
    private EaseOutBackPosition headerLerp2;
    
    [SerializeField]
    private ResourceBar[] resourceBar = new ResourceBar[(int)Tab.MAX_TAB];

    [SerializeField]
    private AchievementList achievementList;
    [SerializeField]
    private QuestList questList;
    /// <summary>
    /// Static copies let static methods such as AddGold reach the scene's lists. They are set only
    /// in Awake, so static calls made before it would find null.
    /// </summary>
    private static AchievementList achievement;
    private static QuestList quest;

    /// <summary>
    /// Starting at MAX_TAB means the first SwitchTab has no previous tab, so no slide or sound
    /// plays.
    /// </summary>
    private Tab currentTab = Tab.MAX_TAB;
    [SerializeField]
    private Tab defaultTab;
    public ShopTab[] contents;
    public ShopTabButton[] tabs;
    public Sprite tabOriginalSprite;
    public Sprite tabPressedSprite;

    [SerializeField]
    private Vector3 transitionPosition;
    [SerializeField]
    private Vector3 transitionDelta = new Vector3(0, 750, 0);
    [SerializeField]
    private AudioSourceClipArray changeTabAudio;

    [SerializeField]
    private UnlockableButtonList unlockableButtons;
    [SerializeField]
    private UnlockAnimQueue unlockAnim;
    [SerializeField]
    private DailiesManager dailiesManager;
    [SerializeField]
    private NotificationScheduler notifications;
    [SerializeField]
    private TabLockManager tabLock;

    private void Awake()
    {
        achievement = achievementList;
        quest = questList;
        dailiesManager.Load();
    }

    private void Start()
    {
        SocialDirectory.UpdateCampaignDaysScore(GameData.statistic.data.maxStage);
        SocialDirectory.UpdateCumulativeDaysScore(GameData.statistic.data.cumulativeStage);
        //set state of all tabs
        for (int i = 0; i < (int)Tab.MAX_TAB; i++)
        {
            tabs[i].interactable = true;
            // Every bar is hidden here, and SwitchTab then shows only the current one.
            resourceBar[i].gameObject.SetActive(false);
            if (contents[i].IsUnlocked())
            {
                contents[i].gameObject.SetActive(true);
                tabs[i].gameObject.SetActive(true);
                // LoadTab caches the canvas, so it must come before OnCloseTab. Closing every
                // unlocked tab leaves only the tab opened by SwitchTab visible.
                contents[i].LoadTab();
                contents[i].OnCloseTab();
                // A tab that needs a day to unlock and whose unlock flag is still unset gets an
                // unlock animation queued.
                if (contents[i].CanBeUnlocked())
                {
                    unlockAnim.QueueTabAnim(tabs[i]);
                }
            }
            else
            {
                contents[i].gameObject.SetActive(false);
                tabs[i].gameObject.SetActive(false);
            }
        }
        SwitchTab(defaultTab);
        tabLock.UpdateLocks();

        unlockableButtons.Load();

        notifications.ScheduleNotifications();

        unlockAnim.BeginAnim();
    }

    public bool IsTab(Tab tab)
    {
        return currentTab == tab;
    }

    public void SwitchTab(Tab tabToSwitch)
    {
        // Selecting the tab that is already open does nothing, not even OnOpenTab.
        if (IsTab(tabToSwitch)) return;
        if (tabToSwitch != Tab.MAX_TAB)
        {
            tabs[(int)tabToSwitch].interactable = false;
            contents[(int)tabToSwitch].OnOpenTab();
            if (currentTab != Tab.MAX_TAB)
            {
                tabs[(int)currentTab].interactable = true;

                resourceBar[(int)currentTab].gameObject.SetActive(false);
                // Enum order sets the direction. Moving to a lower tab, such as TREE to PLAYER,
                // slides the new tab from position + delta to rest and moves the old one to
                // position - delta. Moving to a higher tab reverses this. The old tab's canvas
                // closes when its slide ends.
                if (currentTab > tabToSwitch)
                {
                    contents[(int)tabToSwitch].DoTransition(transitionPosition + transitionDelta, transitionPosition);
                    contents[(int)currentTab].DoTransition(transitionPosition, transitionPosition - transitionDelta, true);
                }
                else
                {
                    contents[(int)tabToSwitch].DoTransition(transitionPosition - transitionDelta, transitionPosition);
                    contents[(int)currentTab].DoTransition(transitionPosition, transitionPosition + transitionDelta, true);
                }
                changeTabAudio.Play(0);
            }
            resourceBar[(int)tabToSwitch].gameObject.SetActive(true);

            currentTab = tabToSwitch;

            headerLerp.OnLerp();
            headerLerp2.OnLerp();
        }

        // When MAX_TAB is passed and a tab is open, nothing changes except that the header is
        // rewritten with the open tab's name.
        headerText.text = GetString(currentTab);
    }

    public static string GetString(Tab tab)
    {
        switch (tab)
        {
            case Tab.PLAYER: return "STATS";
            case Tab.SPELL: return "SPELLS";
            case Tab.TREE: return "SKILLS";
            case Tab.WEAPON: return "WEAPONS";
            case Tab.HELPER: return "HEROES";
        }
        return string.Empty;
    }

    public void RefreshTab()
    {
        // Re-runs OnOpenTab on the tab that is open.
        contents[(int)currentTab].OnOpenTab();
    }

    public void OnPlayerTab()
    {
        SwitchTab(Tab.PLAYER);
    }

    public void OnSpellTab()
    {
        SwitchTab(Tab.SPELL);
    }

    public void OnWeaponTab()
    {
        SwitchTab(Tab.WEAPON);
    }

    public void OnHelperTab()
    {
        SwitchTab(Tab.HELPER);
    }

    public void OnTreeTab()
    {
        SwitchTab(Tab.TREE);
    }

    public static void AddGold(int gold)
    {
        GameData.resource.data.AddGold(gold);
        // Achievements are checked after every gold addition, and the gold quest after every
        // spend.
        achievement.OnUpdate(ACHIEVEMENT.GOLD_ACCUMULATED);
    }

    public static void SpendGold(int gold)
    {
        GameData.resource.data.SpendGold(gold);
        quest.OnUpdate(QUEST.SPEND_GOLD);
    }

    public static void AddCrate(int crate)
    {
        GameData.resource.data.AddCrate(crate);
    }

    public static void OpenCrate(int crate)
    {
        GameData.resource.data.OpenCrate(crate);
    }

    public static void AddTicket(int ticket)
    {
        GameData.resource.data.AddTicket(ticket);
    }

    public static void SpendTicket(int ticket)
    {
        GameData.resource.data.SpendTicket(ticket);
    }

    public static void AddElixir(int elixir)
    {
        GameData.resource.data.AddElixir(elixir);
        achievement.OnUpdate(ACHIEVEMENT.ELIXIR_ACCUMULATED);
    }

    public static void SpendElixir(int elixir)
    {
        GameData.resource.data.SpendElixir(elixir);
    }

    public static void AddRuby(int ruby)
    {
        GameData.resource.data.AddRuby(ruby);
    }

    public static void SpendRuby(int ruby)
    {
        GameData.resource.data.SpendRuby(ruby);
    }
    
    /// <summary>
    /// Resource types without a case are ignored.
    /// </summary>
    public static void AddResource(Resource resource, int add)
    {
        switch (resource)
        {
            case Resource.GOLD: AddGold(add); break;
            case Resource.CRATE: AddCrate(add); break;
            case Resource.TICKET: AddTicket(add); break;
            case Resource.ELIXIR: AddElixir(add); break;
            case Resource.RUBY: AddRuby(add); break;
        }
    }
}

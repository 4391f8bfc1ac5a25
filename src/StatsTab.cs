/*
 * Shop tab that lists the player's stats and handles their upgrades. LoadTab binds GameData.stat,
 * sets up each unlocked StatUI with its saved level and upgrade handler, queues an unlock
 * animation for any stat not yet marked unlocked, and hides the rest. UpgradeStat checks gold,
 * spends it, raises the saved level, saves the resource, stat and statistic data, and notifies
 * achievements and quests. The reset methods change the saved stats and then redraw the rows at
 * level 0.
 */
using UnityEngine;
using UnityEngine.Events;

public class StatsTab : ShopTab
{
    [SerializeField] 
    private StatUI[] statUI = new StatUI[(int)STAT.NUM_STAT];
    private StatDataManager stat;
    [SerializeField]
    private StatLockManager statLock;
    [SerializeField]
    private UnlockAnimQueue statUnlock;

    public override void LoadTab()
    {
        base.LoadTab();
        stat = GameData.stat;
        for (int i = 0; i < (int)STAT.NUM_STAT; i++)
        {

            // Only stats the current stage unlocks are shown and wired for upgrades.
            if (statUI[i] && statUI[i].IsUnlocked())
            {
                statUI[i].UpdateUI(stat.data.statLevel[i]);
                statUI[i].SetOnUpgrade(UpgradeStat);
                // A stat that is visible but not yet recorded as unlocked gets its unlock
                // animation queued once.
                if (!stat.data.statUnlocked[i])
                    statUnlock.QueueStatAnim(statUI[i]);
            }
            else
                statUI[i].gameObject.SetActive(false);
        }

        UpdateUpgradeButtons();
        statLock.UpdateLocks();
    }

    public override void OnOpenTab()
    {
        base.OnOpenTab();
        // Relies on stat being set by LoadTab, so the tab must be loaded before it is opened.
        for (int i = 0; i < (int)STAT.NUM_STAT; i++)
            statUI[i].UpdateUI(stat.data.statLevel[i]);

        UpdateUpgradeButtons();
    }

    protected void OnResetStats()
    {
        for (int i = 0; i < (int)STAT.NUM_STAT; i++)
        {
            if (statUI[i] && statUI[i].IsUnlocked())
                statUI[i].UpdateUI(0);
            else
                statUI[i].gameObject.SetActive(false);
        }
        UpdateUpgradeButtons();
        statLock.UpdateLocks();
    }

    /// <summary>
    /// Saves before redrawing, so the UI reflects what was persisted.
    /// </summary>
    public void SoftResetStats()
    {
        stat.data.SoftReset();
        stat.Save();
        OnResetStats();
    }

    public void ResetStats()
    {
        stat.Reset();
        stat.Save();
        OnResetStats();
    }
    
    public void UpgradeStat(int selectedStat)
    {
        UpgradeStat((STAT)selectedStat);
    }
    
    public void UpdateUpgradeButtons()
    {
        foreach (var stat in statUI)
            stat.UpdateUpgradeButton();
    }

    /// <summary>
    /// Compares gold against the cost at the stat's current level; STAT.Null is never upgradable.
    /// </summary>
    public bool CanUpgrade(STAT selectedStat)
    {
        return selectedStat != STAT.Null && GameData.resource.data.gold >= statUI[(int)selectedStat].GetCost();
    }

    public void UpgradeStat(STAT selectedStat)
    { 
        if (CanUpgrade(selectedStat))
        {
            Shop.SpendGold(statUI[(int)selectedStat].GetCost());
            // The cost was spent at the old level before this line. The pre-increment then stores
            // the new level and passes it to the UI, so level 4 becomes 5 and the next cost is
            // read at level 5.
            statUI[(int)selectedStat].UpdateUI(++stat.data.statLevel[(int)selectedStat]);
            UpdateUpgradeButtons();

            GameData.statistic.data.statsUpgraded++;
            GameData.resource.Save();
            stat.Save();
            GameData.statistic.Save();

            achievement.OnUpdate(ACHIEVEMENT.STATS_UPGRADED);
            quest.OnUpdate(QUEST.UPGRADE_STATS);
        }
    }
}

// The store, achievements and dailies, played in the shop, and the rules they rest on.
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the shop's store, achievements, daily quests, attendance, free summon and daily reset
/// through Play scripts, then reloads stored data to check rubies, gold, counters and labels. Shop
/// seeds day 6 and plays 45 s of the scene before a test taps anything. Quests writes a quest set
/// through a fresh QuestDataManager and flags today's quests as generated, and SavedQuests reads
/// that store back. Pack recomputes a store pack's size from a SimpleEquation at maxStage − 1 times
/// a skill multiplier, for comparison with what a purchase grants. In-app purchases only pay out
/// after StoreController.CompletePurchaseForTest, and ad counts and scheduled notifications are
/// read from the log and NotificationManager.scheduled.
/// </summary>
public class StoreTests
{
    /// <summary>
    /// The shop on day 6 (every tab and menu button open), changed first by setup, once the unlock
    /// animations have played.
    /// </summary>
    private static Play Shop(Action setup)
    {
        Play play = new Play(Scenes.Shop, () =>
        {
            GameData.statistic.data.maxStage = 6;
            GameData.resource.data.stage = 6;
            setup();
        });
        play.Do("wait 45");
        return play;
    }

    /// <summary>
    /// Today's quests, already drawn (as the first shop visit of the day would).
    /// </summary>
    private static void Quests(params QuestData.Quest[] quests)
    {
        QuestDataManager saved = new QuestDataManager();
        // Reset starts from blank data, so quest slots beyond those given keep their reset values.
        saved.Reset();
        saved.data.unlocked = true;
        quests.CopyTo(saved.data.quest, 0);
        saved.Save();
        // The flag is set on the live GameData, while the quests themselves go to the saved quest
        // data.
        GameData.dailies.data.generatedQuests = true;
    }

    private static QuestData.Quest Quest(QUEST id, int count)
    {
        // The 10 reward is the ruby amount the claim tests expect.
        return new QuestData.Quest { id = id, count = count, reward = 10 };
    }

    private static QuestData SavedQuests()
    {
        QuestDataManager saved = new QuestDataManager();
        saved.Load();
        return saved.data;
    }

    private static int Pack(float constant, float linear, SKILL multiplier)
    {
        SimpleEquation pack = new SimpleEquation { constant = constant, linear = linear, exponential = 1 };
        // With Shop's maxStage of 6 the equation is evaluated at 5. The product is cast to int,
        // which drops any fraction.
        return (int)(pack.GetY(GameData.statistic.data.maxStage - 1) * GameData.GetSkillStat(multiplier));
    }

    [Fact]
    public void StoreSellsForRubies_InAppIsUnpaid_AdsPayRubies()
    {
        using Play play = Shop(() => GameData.resource.data.ruby = 1000);
        // Pack sizes are taken before buying, from the stats in force at that point.
        int gold = Pack(100, 50, SKILL.Gold_Multiplier);
        int elixir = Pack(5, 1, SKILL.Elixir_Multiplier);
        int weapons = GameData.weapon.data.GetWeaponsDiscovered();

        // Each store tab is bought once. BuyRubies0 is in-app and only fails, while WatchAd pays
        // rubies.
        string log = play.Do("tap OpenStore", "tap GoldTab", "tap BuyGold0", "tap Buy",
            "tap CrateTab", "tap BuyCrate1", "tap Buy", "tap BuyWeapon0", "tap Buy", "wait 1", "tap CloseWeaponReveal",
            "tap TicketTab", "tap BuyTicket0", "tap Buy", "tap BuyHero0", "tap Buy", "wait 1", "tap HeroRevealTap",
            "tap ElixirTab", "tap BuyElixir0", "tap Buy",
            "tap RubyTab", "tap BuyRubies0", "tap WatchAd", "wait 2");

        GameData.LoadData();
        ResourceData r = GameData.resource.data;
        // Gold starts at 0, so the balance is exactly one gold pack.
        Assert.Equal(gold, r.gold);
        Assert.Equal(5, r.crate);
        Assert.Equal(1, r.ticket);
        Assert.Equal(elixir, r.elixir);
        Assert.Equal(weapons + 1, GameData.weapon.data.GetWeaponsDiscovered());
        Assert.Single(GameData.hero.data.heroList);
        // 10 gold, 90 crates, 40 weapon, 15 ticket, 40 hero, 25 elixir; +10 for the ad, nothing in-app.
        Assert.Equal(1000 - 220 + 10, r.ruby);
        Assert.Equal(220, r.rubiesSpent);
        // The in-app attempt is logged as failed, and no rubies come from it.
        Assert.Contains("OnPurchaseFailed", log);
        // One ad is watched, so the count falls from 3 to 2, as the label shows.
        Assert.Equal(2, GameData.dailies.data.rubyAds);
        Assert.Contains("AdsLeft: <color=white>2/3</color> Available", play.Do("show"));
    }

    [Fact]
    public void AchievementFilledByPlay_ClaimedLevelByLevel()
    {
        using Play play = Shop(() =>
        {
            GameData.resource.data.ruby = 100;
            GameData.resource.data.totalGold = 9900;
        });
        // The claim button's name ends in the achievement's enum value.
        string claim = "ClaimAchievement" + (int)ACHIEVEMENT.GOLD_ACCUMULATED;

        // With 9900 total gold, the first tap claims level 1. The button then waits on 10000 and
        // is disabled.
        play.Do("tap Achievements", "tap " + claim);
        Assert.False(Play.Find<Button>(claim).interactable);
        Assert.Contains("AchievementProgress: 9900/10000", play.Do("show"));
        // A gold pack lifts the total past 10000. The first claim tap takes level 2, and the
        // second is refused.
        play.Do("tap CloseAchievements", "tap OpenStore", "tap GoldTab", "tap BuyGold0", "tap Buy", "tap CloseStore",
            "tap Achievements", "tap " + claim, "tap " + claim);

        AchievementDataManager saved = new AchievementDataManager();
        saved.Load();
        Assert.Equal(2, saved.data.achievement[(int)ACHIEVEMENT.GOLD_ACCUMULATED]);
        GameData.resource.Load();
        // Level 1 (1000) pays 10, the gold costs 10, level 2 (10000) pays 20; 100000 is not reached.
        Assert.Equal(100 + 10 - 10 + 20, GameData.resource.data.ruby);
        Assert.Contains("AchievementProgress: " + GameData.resource.data.totalGold + "/100000", play.Do("show"));
    }

    [Fact]
    public void TheFifthLevelOfAnAchievementIsItsLast()
    {
        using Play play = Shop(() =>
        {
            // With the total at int.MaxValue every threshold is met, and four levels claimed
            // leaves only the fifth.
            GameData.resource.data.totalGold = int.MaxValue;
            AchievementDataManager achievements = new AchievementDataManager();
            achievements.Load();
            achievements.data.achievement[(int)ACHIEVEMENT.GOLD_ACCUMULATED] = 4;
            achievements.Save();
        });
        string claim = "ClaimAchievement" + (int)ACHIEVEMENT.GOLD_ACCUMULATED;
        Assert.Contains("AchievementClaimed: CLAIMED", play.Do("tap Achievements", "tap " + claim, "show"));
        // Once the last level is claimed the button is gone, so the extra tap below finds nothing.
        Assert.Null(Play.Find(claim));
        // Nor does the O key, a reset only in a debug build, take them back.
        play.Do("tap " + claim, "key O");
        AchievementDataManager saved = new AchievementDataManager();
        saved.Load();
        Assert.Equal(5, saved.data.achievement[(int)ACHIEVEMENT.GOLD_ACCUMULATED]);
    }

    [Fact]
    public void DailyQuestAttendanceFreeSummonNotificationsAndThe0800Reset()
    {
        using Play play = Shop(() =>
        {
            GameData.resource.data.gold = 100000;
            GameData.dailies.data.attendanceUnlocked = true;
            Quests(Quest(QUEST.UPGRADE_STATS, 1), Quest(QUEST.KILL_MOBS, 20), Quest(QUEST.SPEND_GOLD, 1000000));
        });
        DateTime reset = GameData.dailies.data.nextReset;
        // Three notifications are scheduled. Reset − Delay falling within the last minute means
        // each one fires at the next reset.
        Assert.Equal(3, NotificationManager.scheduled.Count);
        foreach (NotificationParams n in NotificationManager.scheduled)
        {
            Assert.InRange(reset - n.Delay, DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        // Upgrading damage fulfils quest 0, which pays 10 rubies. Attendance and the free summon
        // are then claimed once each.
        play.Do("tap StatsTab", "tap UpgradeDamage", "tap Quests", "tap ClaimQuest0", "tap CloseQuests",
            "tap Attendance", "tap ClaimAttendance", "tap CloseAttendance",
            "tap HeroesTab", "tap SummonOne", "wait 1", "tap HeroRevealTap");
        GameData.LoadData();
        Assert.True(SavedQuests().quest[0].completed);
        Assert.Equal(1, GameData.statistic.data.questsCompleted);
        Assert.Equal(10, GameData.resource.data.ruby);
        Assert.Equal(1, GameData.statistic.data.statsUpgraded);
        // The total stays at 100, the attendance gold, so the gold spent on the upgrade does not
        // add to it.
        Assert.Equal(100, GameData.resource.data.totalGold);
        Assert.Equal(1, GameData.dailies.data.attendanceStreak);
        Assert.True(GameData.dailies.data.freeSummoned);
        Assert.Single(GameData.hero.data.heroList);

        // 08:00 comes while the shop is open.
        GameData.dailies.data.nextReset = DateTime.Now.AddSeconds(-1);
        // The wait lets the open shop notice the passed reset and roll the day over.
        play.Do("wait 1.5");
        GameData.dailies.Load();
        DailiesData d = GameData.dailies.data;
        Assert.Equal(DailiesData.GetNextTime(DateTime.Now), d.nextReset);
        Assert.False(d.freeSummoned || d.claimedAttendance);
        // The reset redraws the quests at once: three different ids, none completed and none NULL.
        Assert.True(d.generatedQuests);
        Assert.Contains("Day2Today: TODAY", play.Do("tap Attendance", "show"));
        Assert.True(Play.Find<Button>("ClaimAttendance").interactable);
        QuestData quests = SavedQuests();
        Assert.Equal(3, new HashSet<QUEST>(Array.ConvertAll(quests.quest, q => q.id)).Count);
        Assert.All(quests.quest, q => Assert.False(q.completed || q.id == QUEST.NULL));

        // The reset makes the free summon available again. The summed hero levels of 2 and no
        // spent tickets show both summons were free.
        play.Do("tap CloseAttendance", "tap SummonOne", "wait 1", "tap HeroRevealTap");
        GameData.LoadData();
        int summoned = 0;
        foreach (HeroData hero in GameData.hero.data.heroList.Values)
        {
            summoned += hero.level;
        }
        Assert.Equal(2, summoned);
        Assert.Equal(0, GameData.resource.data.ticketSpent);
        Assert.True(GameData.dailies.data.freeSummoned);
    }

    [Fact]
    public void Purchase_WithTooFewRubies_GrantsNothingAndOpensTheRubyTab()
    {
        using Play play = Shop(() => GameData.resource.data.ruby = 9);
        play.Do("tap OpenStore", "tap GoldTab", "tap BuyGold0");
        // At 9 rubies the cost is shown in red, since the gold pack costs 10.
        Assert.Equal(Color.red, Play.Find<Text>("PurchaseCost").color);
        play.Do("tap Buy", "tap TicketTab", "tap BuyHero0", "tap Buy");

        GameData.LoadData();
        Assert.Equal(9, GameData.resource.data.ruby);
        Assert.Equal(0, GameData.resource.data.gold);
        Assert.Empty(GameData.hero.data.heroList);
        // The refused purchase switches the store to the ruby tab, where WatchAd is shown and
        // BuyGold0 is not.
        Assert.NotNull(Play.Find("WatchAd"));
        Assert.Null(Play.Find("BuyGold0"));
    }

    [Fact]
    public void RubyAd_PaysThreeTimesADay_TheFourthIsRefused()
    {
        using Play play = Shop(() => { });
        string log = play.Do("tap OpenStore", "tap WatchAd", "tap WatchAd", "tap WatchAd", "tap WatchAd", "wait 2");

        // Splitting on the marker gives one more part than there are matches, so 3 means three ads
        // were shown.
        Assert.Equal(3, log.Split("Ad shown").Length - 1);
        GameData.LoadData();
        // Three paid ads at 10 rubies each.
        Assert.Equal(30, GameData.resource.data.ruby);
        Assert.Equal(0, GameData.dailies.data.rubyAds);
        Assert.False(Play.Find<Button>("WatchAd").interactable);
    }

    [Fact]
    public void InAppRubies_GrantedOnlyByACompletedPurchase()
    {
        using Play play = Shop(() => { });
        // Tapping the in-app pack only starts the purchase, so no rubies are granted yet.
        play.Do("tap OpenStore", "tap BuyRubies1");
        GameData.resource.Load();
        Assert.Equal(0, GameData.resource.data.ruby);

        // Completing the purchase for this product is what grants the 600 rubies, counted in both
        // the balance and the lifetime total.
        StoreController.CompletePurchaseForTest("rubies_600");
        play.Do("wait 2");
        GameData.resource.Load();
        Assert.Equal(600, GameData.resource.data.ruby);
        Assert.Equal(600, GameData.resource.data.totalRubies);
    }

    [Fact]
    public void Claims_PayOnce_AndOnlyWhenDone()
    {
        using Play play = Shop(() =>
        {
            GameData.statistic.data.mobsKilled = 25;
            GameData.dailies.data.attendanceUnlocked = true;
            // Quest 0 is built as done, since mobsKilled 25 less countOffset 20 equals its count
            // of 5. Quest 1 has nothing set toward its 5 casts.
            Quests(new QuestData.Quest { id = QUEST.KILL_MOBS, countOffset = 20, count = 5, reward = 10 },
                Quest(QUEST.CAST_SPELLS, 5), Quest(QUEST.KILL_BOSSES, 1));
        });
        // Only quest 0 is claimed, and its button is replaced by the claimed mark.
        Assert.Contains("QuestClaimed0: CLAIMED", play.Do("tap Quests", "tap ClaimQuest0", "tap ClaimQuest1", "show"));
        Assert.Null(Play.Find("ClaimQuest0"));
        // The second attendance tap pays nothing, so the gold and the streak reflect one claim.
        play.Do("tap CloseQuests", "tap Attendance", "tap ClaimAttendance", "tap ClaimAttendance");

        GameData.LoadData();
        Assert.Equal(10, GameData.resource.data.ruby);
        Assert.Equal(1, GameData.statistic.data.questsCompleted);
        Assert.False(SavedQuests().quest[1].completed);
        Assert.Equal(100, GameData.resource.data.gold);
        Assert.Equal(1, GameData.dailies.data.attendanceStreak);
        Assert.Contains("Day1Claimed: CLAIMED", play.Do("show"));
    }

    [Fact]
    public void DailyReset_ComesAt0800_AndAtLoadOnlyWhenDue()
    {
        // A fixed day at midnight, so the boundary checks below do not depend on the clock.
        DateTime day = new DateTime(2024, 5, 1);
        // Just before 08:00 the next reset is that same morning. At 08:00 exactly, or later that
        // day, it moves to the next morning.
        Assert.Equal(day.AddHours(8), DailiesData.GetNextTime(day.AddHours(7.99)));
        Assert.Equal(day.AddDays(1).AddHours(8), DailiesData.GetNextTime(day.AddHours(8)));
        Assert.Equal(day.AddDays(1).AddHours(8), DailiesData.GetNextTime(day.AddHours(23.5)));

        // The same setup runs with the reset one minute past and one hour ahead.
        foreach (bool due in new[] { true, false })
        {
            using Play play = new Play(Scenes.Shop, () =>
            {
                DailiesData d = GameData.dailies.data;
                d.nextReset = DateTime.Now.AddMinutes(due ? -1 : 60);
                d.rubyAds = 0;
                // Setting these spent values makes any reset at load visible.
                d.freeSummoned = d.claimedAttendance = true;
            });
            play.Do("wait 1");
            GameData.dailies.Load();
            // Only a due reset restores three ads and clears the summon and attendance flags. A
            // reset not yet due leaves them as set.
            Assert.Equal(due ? 3 : 0, GameData.dailies.data.rubyAds);
            Assert.Equal(!due, GameData.dailies.data.freeSummoned);
            Assert.Equal(!due, GameData.dailies.data.claimedAttendance);
        }
    }
}

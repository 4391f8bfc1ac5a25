// The shop's frame, stats and skills tabs, the rewind, the leaderboards, the unlocks by day and the
// small screens, played through the shop scene as the start builds it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// A player on day `day` who has seen every unlock animation up to it.
    /// </summary>
    private static Action Day(int day, Action more = null)
    {
        return () =>
        {
            GameData.resource.data.stage = day;
            GameData.statistic.data.maxStage = day;
            for (int i = 0; i < GameData.resource.data.tabUnlocked.Length; i++)
            {
                GameData.resource.data.tabUnlocked[i] = true;
            }
            for (int i = 0; i < (int)STAT.NUM_STAT; i++)
            {
                GameData.stat.data.statUnlocked[i] = true;
            }
            for (int i = 0; i < GameData.spell.data.spellUnlocked.Length; i++)
            {
                GameData.spell.data.spellUnlocked[i] = true;
            }
            AchievementDataManager achievements = new AchievementDataManager();
            achievements.Load();
            achievements.data.unlocked = true;
            achievements.Save();
            QuestDataManager quests = new QuestDataManager();
            quests.Load();
            quests.data.unlocked = true;
            quests.Save();
            GameData.dailies.data.OnDailyReset();
            GameData.dailies.data.attendanceUnlocked = true;
            more?.Invoke();
        };
    }

    private static bool Interactable(string name)
    {
        return Play.Find<Button>(name).interactable;
    }

    // A stat bought with gold; the gold, the level and the count are saved.
    [Fact]
    public void UpgradeStatWithGold()
    {
        using (Play p = new Play(Scenes.Shop, Day(1, () => GameData.resource.data.gold = 100)))
        {
            string before = p.Do("wait 0.6", "show");
            Assert.Contains("DamageCost: 10", before);
            string next = Line(before, "DamageNext");
            string after = p.Do("tap UpgradeDamage", "show");
            Assert.Contains("DamageLevel: 1", after);
            Assert.Contains("DamageValue: " + next, after);
            GameData.LoadData();
            Assert.Equal(90, GameData.resource.data.gold);
            Assert.Equal(10, GameData.resource.data.goldSpent);
            Assert.Equal(1, GameData.stat.data.statLevel[(int)STAT.Damage]);
            Assert.Equal(1, GameData.statistic.data.statsUpgraded);
        }
    }

    private static string Line(string output, string name)
    {
        foreach (string line in output.Split('\n'))
        {
            if (line.StartsWith(name + ": "))
            {
                return line.Substring(name.Length + 2).Trim();
            }
        }
        return null;
    }

    // Stat rules: cost = base + (level x increment)^exponent, gold short and cap refused.
    [Fact]
    public void StatCostsGrowAndUpgradesAreRefused()
    {
        using (Play p = new Play(Scenes.Shop, Day(2, () =>
        {
            GameData.resource.data.gold = 60;
            GameData.stat.data.statLevel[(int)STAT.CriticalRate] = 45;
        })))
        {
            // Damage costs 10, 16, 25, then 35: the third is out of reach.
            string shown = p.Do("wait 0.6", "tap UpgradeDamage", "tap UpgradeDamage", "tap UpgradeDamage", "show");
            Assert.Contains("DamageCost: 35", shown);
            Assert.Equal(9, GameData.resource.data.gold);
            Assert.False(Interactable("UpgradeDamage"));
            p.Do("tap UpgradeDamage");
            Assert.Equal(3, GameData.stat.data.statLevel[(int)STAT.Damage]);

            // Critical rate is capped at 45 levels.
            Assert.Contains("CriticalRateMax: MAX", shown);
            Assert.Null(Play.Find("CriticalRateCoin"));
            Assert.False(Interactable("UpgradeCriticalRate"));
            GameData.resource.data.gold = 1000;
            p.Do("tap UpgradeCriticalRate");
            Assert.Equal(45, GameData.stat.data.statLevel[(int)STAT.CriticalRate]);
        }
    }

    // A skill discovered with elixir, upgraded, then rerolled with rubies for another.
    [Fact]
    public void DiscoverUpgradeAndRerollSkill()
    {
        using (Play p = new Play(Scenes.Shop, Day(5, () =>
        {
            GameData.resource.data.elixir = 50;
            GameData.resource.data.ruby = 30;
        })))
        {
            string reveal = p.Do("wait 0.6", "tap SkillsTab", "wait 0.5", "tap DiscoverSkill", "wait 0.6", "show");
            Assert.Contains("SkillRevealHeader: NEW SKILL", reveal);
            Assert.Equal(45, GameData.resource.data.elixir);
            SKILL first = Owned()[0];
            Assert.Single(Owned());

            string list = p.Do("tap CloseSkillReveal", "show");
            Assert.Contains("SkillsFound: 1/16 Skills Discovered", list);
            Assert.Contains("SkillLevel: Lv. 1", list);
            Assert.Contains("DiscoverCost: 10", list);

            Assert.Contains("SkillLevel: Lv. 2", p.Do("tap UpgradeSkill", "show"));
            Assert.Equal(41, GameData.resource.data.elixir);

            // The reroll costs 10 rubies and refunds the 4 elixir its upgrade cost, not the discovery.
            Assert.Contains("Refund: <color=#ff00ff>4 Elixir", p.Do("tap RerollSkill", "show"));
            p.Do("tap Buy", "wait 0.6", "tap CloseSkillReveal");
            GameData.LoadData();
            Assert.Equal(20, GameData.resource.data.ruby);
            Assert.Equal(45, GameData.resource.data.elixir);
            Assert.Equal(0, GameData.skill.data.GetLevel(first));
            Assert.Single(Owned());
            Assert.NotEqual(first, Owned()[0]);
        }
    }

    private static List<SKILL> Owned()
    {
        List<SKILL> owned = new List<SKILL>();
        for (int i = 0; i < (int)SKILL.NUM_SKILL; i++)
        {
            if (GameData.skill.data.skill[i].level > 0)
            {
                owned.Add((SKILL)i);
            }
        }
        return owned;
    }

    // Skill rules: elixir and rubies short are refused; capped skills show MAX.
    [Fact]
    public void SkillsRefusedWhenShortOrCapped()
    {
        using (Play p = new Play(Scenes.Shop, Day(5, () =>
        {
            GameData.resource.data.elixir = 4;
            GameData.resource.data.ruby = 5;
            GameData.skill.data.skill[(int)SKILL.Stage_Retention].level = 10;
        })))
        {
            string shown = p.Do("wait 0.6", "tap SkillsTab", "wait 0.5", "tap DiscoverSkill", "wait 0.6", "show");
            Assert.False(Interactable("DiscoverSkill"));
            Assert.Equal(4, GameData.resource.data.elixir);
            Assert.DoesNotContain("NEW SKILL", shown);
            Assert.Contains("SkillValue: <color=yellow>50%</color> Days Kept on Rewind", shown);
            Assert.Contains("SkillMax: MAX", shown);
            Assert.False(Interactable("UpgradeSkill"));

            // Too few rubies: the store opens instead. R resets skills only in a debug build.
            p.Do("tap RerollSkill", "tap Buy", "wait 0.6", "key R");
            Assert.NotNull(Play.Find("CloseStore"));
            Assert.Equal(5, GameData.resource.data.ruby);
            Assert.Equal(10, GameData.skill.data.GetLevel(SKILL.Stage_Retention));
        }
    }

    // The rewind pays elixir and goes back to day 1; the headstart skips days for their gold.
    [Fact]
    public void RewindForElixirThenSkipDays()
    {
        using (Play p = new Play(Scenes.Shop, Day(12, () =>
        {
            GameData.resource.data.gold = 300;
            GameData.stat.data.statLevel[(int)STAT.Damage] = 3;
        })))
        {
            string shown = p.Do("wait 0.6", "tap SkillsTab", "wait 0.5", "show");
            Assert.Contains("RewindElixir: +15", shown);
            Assert.Contains("RewindDays: <b>Day 12</b> to Day 1", shown);
            Assert.Contains("RewindTitle: REWIND #1", p.Do("tap Rewind", "show"));
            GameData.LoadData();
            Assert.Equal(15, GameData.resource.data.elixir);
            Assert.Equal(1, GameData.resource.data.stage);
            Assert.Equal(0, GameData.resource.data.gold);
            Assert.Equal(1, GameData.statistic.data.prestigeCount);
            Assert.Equal(12, GameData.statistic.data.maxStage);
            Assert.Equal(0, GameData.stat.data.statLevel[(int)STAT.Damage]);

            // Three days ahead: days 1 to 3 pay their gold.
            Assert.Contains("HeadstartDaysText: Days: 3", p.Do("tap DaysUp", "tap DaysUp", "show"));
            p.Do("tap SkipDays", "wait 1");
            Assert.Equal(Scenes.Shop, Host.sceneName);
            GameData.LoadData();
            Assert.Equal(4, GameData.resource.data.stage);
            Assert.Equal(DayGold(1) + DayGold(2) + DayGold(3), GameData.resource.data.gold);
        }
    }

    /// <summary>
    /// A day's gold: 20 + 5 x day for the win, and what its enemies drop.
    /// </summary>
    private static int DayGold(int day)
    {
        return 20 + 5 * day + EnemyParts.Stages().GetStage(day).GetComponent<Stage>().GetGold(day);
    }

    // Rewind rules: locked before day 10; days kept and elixir multiplied by skills.
    [Fact]
    public void RewindLockedEarlyAndShapedBySkills()
    {
        using (Play p = new Play(Scenes.Shop, Day(9, () => GameData.resource.data.gold = 50)))
        {
            Assert.Contains("RewindLockDay: DAY 10", p.Do("wait 0.6", "tap SkillsTab", "wait 0.5", "show"));
            Assert.False(Interactable("Rewind"));
            p.Do("tap Rewind");
            Assert.Equal(9, GameData.resource.data.stage);
        }
        using (Play p = new Play(Scenes.Shop, Day(20, () =>
        {
            GameData.skill.data.skill[(int)SKILL.Stage_Retention].level = 5;
            GameData.skill.data.skill[(int)SKILL.Elixir_Multiplier].level = 5;
        })))
        {
            // 25% of day 20 is day 5; (10 + (20 / 5)^2) x 1.5 = 39 elixir; day 5's headstart gold.
            Assert.Contains("RewindDays: <b>Day 20</b> to Day 5", p.Do("wait 0.6", "tap SkillsTab", "wait 0.5", "show"));
            p.Do("tap Rewind");
            Assert.Equal(5, GameData.resource.data.stage);
            Assert.Equal(39, GameData.resource.data.elixir);
            Assert.Equal(DayGold(5), GameData.resource.data.gold);
            Assert.Equal(1 + 5, GameData.statistic.data.cumulativeStage);
        }
    }

    // The headstart button: start on the chosen day with the gold of the days before, a crate each 5th.
    [Fact]
    public void HeadstartPaysTheDaysBefore()
    {
        using (Play p = new Play(Scenes.Shop, Day(12, () => GameData.resource.data.stage = 1)))
        {
            p.Do("wait 0.6", "tap SkillsTab", "wait 0.5");
            for (int i = 0; i < 6; i++)
            {
                p.Do("tap DaysUp");
            }
            p.Do("tap Headstart");

            // Saved at once; the best day stays 12.
            GameData.LoadData();
            Assert.Equal(7, GameData.resource.data.stage);
            Assert.Equal(12, GameData.statistic.data.maxStage);
            Assert.Equal(DayGold(1) + DayGold(2) + DayGold(3) + DayGold(4) + DayGold(5) + DayGold(6), GameData.resource.data.gold);
            Assert.Equal(1, GameData.resource.data.crate);
        }
    }

    // Scores are sent when the shop opens; the leaderboard, after signing in when offline.
    [Fact]
    public void ScoresSentAndLeaderboardShown()
    {
        Social.bestScores.Clear();
        typeof(LocalUser).GetProperty("authenticated").SetValue(Social.localUser, false);
        using (Play p = new Play(Scenes.Shop, Day(7, () => GameData.statistic.data.cumulativeStage = 20)))
        {
            p.Do("wait 0.6");
            Assert.Equal(7, Social.bestScores["CAMPAIGN_STAGE_LEADERBOARD_ID"]);
            Assert.Equal(20, Social.bestScores["CUMULATIVE_STAGE_LEADERBOARD_ID"]);
            Assert.Contains("ConfirmHeader: Disconnected", p.Do("tap Leaderboard", "show"));
            string shown = p.Do("tap Yes");
            Assert.Contains("Leaderboard CAMPAIGN_STAGE_LEADERBOARD_ID: 7", shown);
            Assert.DoesNotContain("CUMULATIVE", shown);
        }
        // After a rewind every board is shown, at once when signed in.
        using (Play p = new Play(Scenes.Shop, Day(7, () =>
        {
            GameData.statistic.data.cumulativeStage = 20;
            GameData.statistic.data.prestigeCount = 1;
        })))
        {
            string shown = p.Do("wait 0.6", "tap Leaderboard");
            Assert.Contains("Leaderboard CAMPAIGN_STAGE_LEADERBOARD_ID: 7", shown);
            Assert.Contains("Leaderboard CUMULATIVE_STAGE_LEADERBOARD_ID: 20", shown);
        }
    }

    // On reaching day 3 the new tabs, stats, spells and buttons are shown one after another,
    // each saved as seen; locks show the day of the next.
    [Fact]
    public void UnlocksByDayWithAnimations()
    {
        string data;
        bool[] spellsBefore;
        using (Play p = new Play(Scenes.Shop, () =>
        {
            GameData.resource.data.stage = 3;
            GameData.statistic.data.maxStage = 3;
        }))
        {
            spellsBefore = (bool[])GameData.spell.data.spellUnlocked.Clone();
            string shown = p.Do("wait 0.1", "show");
            Assert.NotNull(Play.Find("Dimmer"));
            Assert.NotNull(Play.Find("WeaponsTab"));
            Assert.Null(Play.Find("HeroesTab"));
            Assert.Contains("HeroesLockDay: DAY 4", shown);
            // The farther locks are faded out.
            Assert.DoesNotContain("SkillsLockDay", shown);
            Assert.DoesNotContain("WeaponsLockDay", shown);
            Assert.Contains("KnockbackLockDay: DAY 4", shown);
            Assert.DoesNotContain("CriticalRateLockDay", shown);

            // When each kind was first saved as seen, polled every 0.25 s.
            int[] first = { -1, -1, -1, -1 };
            for (int t = 0; t < 120; t++)
            {
                bool[] seen =
                {
                    GameData.resource.data.tabUnlocked[(int)Shop.Tab.SPELL] && GameData.resource.data.tabUnlocked[(int)Shop.Tab.WEAPON],
                    GameData.stat.data.statUnlocked[(int)STAT.CriticalRate] && GameData.stat.data.statUnlocked[(int)STAT.CriticalDamage],
                    !SameAs(spellsBefore, GameData.spell.data.spellUnlocked),
                    GameData.dailies.data.attendanceUnlocked,
                };
                for (int k = 0; k < seen.Length; k++)
                {
                    if (seen[k] && first[k] < 0)
                    {
                        first[k] = t;
                    }
                }
                p.Do("wait 0.25");
            }
            Assert.True(first[0] >= 0 && first[0] < first[1] && first[1] < first[2] && first[2] < first[3],
                string.Join(",", first));
            Assert.Null(Play.Find("Dimmer"));
            Assert.NotNull(Play.Find("Achievements"));
            p.Do("tap StatsTab", "wait 0.5");
            Assert.Equal("StatsPanel", Play.Find("CriticalRateRow").transform.parent.name);
            data = p.data;
        }
        // Seen once: the next visit plays nothing.
        using (Play p = new Play(Scenes.Shop, null, data))
        {
            p.Do("wait 0.1");
            Assert.Null(Play.Find("Dimmer"));
        }
    }

    private static bool SameAs(bool[] a, bool[] b)
    {
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }

    // Sound off and on, a link, the mode choice to the campaign.
    [Fact]
    public void SoundLinkAndCampaignChoice()
    {
        using (Play p = new Play(Scenes.Shop, Day(3)))
        {
            p.Do("wait 0.6", "tap Audio");
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(0f, PlayerPrefs.GetFloat("AudioVolume"));
            p.Do("tap Audio");
            Assert.Equal(1f, AudioListener.volume);
            Assert.Contains("OpenURL: https://example.com/tapdefence", p.Do("tap Website"));

            Assert.Contains("CampaignDay: DAY 3", p.Do("tap Play", "show"));
            Assert.Contains("ConfirmText: Start <b>Day 3</b> of <b>Campaign Mode</b>?", p.Do("tap Campaign", "show"));
            p.Do("tap Yes", "wait 1");
            Assert.Equal(Scenes.Campaign, Host.sceneName);
        }
    }

    // The review prompt after the day's reward from day 31, once; Escape back to the menu.
    [Fact]
    public void ReviewPromptAndEscapeToMenu()
    {
        Action claimed = () => GameData.dailies.data.claimedAttendance = true;
        using (Play p = new Play(Scenes.Shop, Day(30, claimed)))
        {
            Assert.Null(Play.Find("ReviewText"));
            p.Do("wait 1");
            Assert.Null(Play.Find("ReviewText"));
        }
        string data;
        using (Play p = new Play(Scenes.Shop, Day(31, claimed)))
        {
            p.Do("wait 1");
            Assert.NotNull(Play.Find("ReviewText"));
            Assert.Contains("OpenURL: https://example.com/tapdefence/review", p.Do("tap RateGame"));
            Assert.Null(Play.Find("ReviewText"));
            Assert.Equal(1, PlayerPrefs.GetInt("Review"));
            data = p.data;
        }
        using (Play p = new Play(Scenes.Shop, null, data))
        {
            p.Do("wait 1");
            Assert.Null(Play.Find("ReviewText"));
            Assert.Contains("ConfirmText: Return to <b>Main Menu</b>?", p.Do("key Escape", "show"));
            p.Do("key Escape");
            Assert.Null(Play.Find("ConfirmText"));
            p.Do("key Escape", "tap Yes", "wait 1");
            Assert.Equal(Scenes.Menu, Host.sceneName);
        }
    }
}

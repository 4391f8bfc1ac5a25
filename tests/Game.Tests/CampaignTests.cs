// A campaign day and the boss days, and the rules they rest on (damage, waves, boss
// days, slows and burns, coins and crates).
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its game through a Play in a using block, whose Dispose puts the console back
/// and resets the host, so no scene or output carries into the next test. Results are read from
/// live objects, from printed text, and, after GameData.LoadData, from what was saved.
/// </summary>
public class CampaignTests
{
    /// <summary>
    /// A save on that day; a furthest day above it makes the day a replay (no story, no tutorial).
    /// </summary>
    private static Play Day(int day, int maxStage = 0)
    {
        // The setup runs inside Play between GameData.LoadData and SaveData, so both values are in
        // the save before the scene loads. Mathf.Max keeps the furthest day at least the current
        // one: Day(1, 3) saves stage 1 with maxStage 3, a replay, while Day(5) saves 5 and 5.
        return new Play(Scenes.Campaign, () =>
        {
            GameData.resource.data.stage = day;
            GameData.statistic.data.maxStage = Mathf.Max(day, maxStage);
        });
    }

    /// <summary>
    /// Runs until the object named name shows, at most seconds.
    /// </summary>
    private static void Until(Play play, string name, float seconds)
    {
        // Waits in half-second steps and stops as soon as the object is found, so a limit of 120
        // allows at most 240 waits. The assertion after the loop fails the test at this point if
        // the object never appeared.
        for (float t = 0f; t < seconds && Play.Find(name) == null; t += 0.5f)
        {
            play.Do("wait 0.5");
        }
        Assert.NotNull(Play.Find(name));
    }

    private static int Number(string name)
    {
        // Leading plus signs are dropped, so a label such as "+25" reads as 25; any other
        // non-numeric text makes int.Parse throw and fails the test.
        return int.Parse(Play.Text(name).TrimStart('+'));
    }

    [Fact]
    public void ADayIsWonByHoldingTheScreenAndLostWhenTheBaseFalls()
    {
        // Fixing the seed makes Unity's random choices repeat from run to run, so exact counts
        // such as 8 kills can be asserted.
        Random.InitState(2);
        using (Play play = new Play(Scenes.Campaign))
        {
            // A new player's first day opens with its story, on a tap.
            Assert.Contains("TapHint: Tap to begin", play.Do("wait 0.6", "show"));
            Assert.Contains("CinematicText: Night falls on the last town.", play.Do("tap Cinematic", "wait 1.5", "show"));
            string shown = play.Do("wait 6", "show");
            Assert.True(GameStateHandler.IsState(GameStateHandler.State.Game));
            Assert.DoesNotContain("CinematicText", shown);
            Assert.Contains("ShootHint: Hold the screen to shoot", shown);

            // Pause stops time; resume counts three seconds back in.
            Assert.Contains("PauseTitle: PAUSED", play.Do("tap Pause", "show"));
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("Countdown: 3", play.Do("tap Resume", "show"));
            Assert.True(GameStateHandler.IsState(GameStateHandler.State.Countdown));
            // Two seconds into the three-second countdown time is still stopped; 1.1 seconds later
            // (3.1 in all) play has resumed at full speed, so the countdown advances while
            // timeScale is 0.
            play.Do("wait 2");
            Assert.Equal(0f, Time.timeScale);
            play.Do("wait 1.1");
            Assert.True(GameStateHandler.IsState(GameStateHandler.State.Game));
            Assert.Equal(1f, Time.timeScale);

            // Holding the screen shoots the day's mobs down.
            play.Do("hold 960 540");
            Until(play, "Next", 120f);
            shown = play.Do("release", "show");
            Assert.Contains("VictoryDay: DAY 1 CLEARED", shown);
            Assert.Contains("VictoryStats: KILLS 8", shown);
            Assert.DoesNotContain("ShootHint", shown);
            // picked is the gold counted during the day and reward the victory bonus; the save
            // must hold exactly their sum, so each reaches the balance once.
            int picked = Number("Gold");
            int reward = Number("VictoryGold");
            Assert.True(picked > 0);
            GameData.LoadData();
            Assert.Equal(2, GameData.resource.data.stage);
            Assert.Equal(2, GameData.statistic.data.maxStage);
            Assert.Equal(picked + reward, GameData.resource.data.gold);
            Assert.Equal(8, GameData.statistic.data.mobsKilled);

            // Day 2 has no story; left alone, the mobs break the wall.
            play.Do("tap Next", "wait 1");
            Assert.Equal(Scenes.Campaign, Host.sceneName);
            Assert.True(GameStateHandler.IsState(GameStateHandler.State.Game));
            // Nothing is held down this time, so nothing shoots and the run ends on the defeat
            // screen with its Retry button.
            Until(play, "Retry", 120f);
            shown = play.Do("show");
            Assert.Contains("DefeatDay: DAY 2 FAILED", shown);
            Assert.Contains("BaseHealth: 0", shown);
            Assert.Equal(0f, Time.timeScale);
            GameData.LoadData();
            // A lost day leaves the saved stage at 2, so the same day is played again.
            Assert.Equal(2, GameData.resource.data.stage);
            play.Do("tap ToShop", "wait 1");
            Assert.Equal(Scenes.Shop, Host.sceneName);
            // Leaving the defeat screen for the shop restores normal time, which the defeat had
            // stopped.
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Theory]
    [InlineData(5, "Gatekeeper", 4, 3, "GatekeeperMovementState EnemyIdleState GatekeeperSummonState GatekeeperChargeState GatekeeperChargedMovementState GatekeeperAttackState")]
    [InlineData(10, "Lucifer", 8, 5, "LuciferMovementState LuciferAttackState LuciferTeleportState")]
    [InlineData(15, "Dragon", 12, 7, "DragonMovementState DragonLerpBackState DragonChannelingState DragonBreathState")]
    [InlineData(20, "Ancient", 16, 9, "AncientMoveState AncientAttackState")]
    public void EachBossFightsThroughItsStatesAndAKillCounts(int day, string boss, int damage, int fireRate, string states)
    {
        // Seeding with the day makes each boss's run repeatable on its own.
        Random.InitState(day);
        using (Play play = new Play(Scenes.Campaign, () =>
        {
            GameData.resource.data.stage = day;
            GameData.statistic.data.maxStage = day;
            GameData.stat.data.statLevel[(int)STAT.Damage] = damage;
            GameData.stat.data.statLevel[(int)STAT.FireRate] = fireRate;
            // Integer division: day 5 gives health level 2, day 15 gives 7.
            GameData.stat.data.statLevel[(int)STAT.Health] = day / 2;
        }))
        {
            play.Do("wait 0.6", "hold 960 540");
            HashSet<string> seen = new HashSet<string>();
            EnemyBase enemy = null;
            // At most 30 × 180 = 5400 frames, ending early once the state leaves Game, whether by
            // victory or defeat.
            for (int frame = 0; frame < 30 * 180 && GameStateHandler.IsState(GameStateHandler.State.Game); frame++)
            {
                Host.Frame();
                // The boss is searched for by name only until found; after that go stays null and
                // enemy keeps the component, and before it spawns both stay null.
                GameObject go = enemy == null ? Play.Find(boss + "(Clone)") : null;
                enemy = go != null ? go.GetComponent<BossBase>() : enemy;
                if (enemy != null && enemy.activeState != null)
                {
                    // The set keeps only which state types occurred, not their order or how often.
                    seen.Add(enemy.activeState.GetType().Name);
                }
            }
            string shown = play.Do("release", "show");
            Assert.Contains("VictoryDay: DAY " + day + " CLEARED", shown);
            // The death state is added to every case, so Lucifer's list, for example, becomes four
            // names.
            foreach (string state in (states + " BossDeathState").Split(' '))
            {
                Assert.Contains(state, seen);
            }
            GameData.LoadData();
            Assert.Equal(1, GameData.statistic.data.bossesKilled);
            Assert.Equal(1, GameData.resource.data.crate);
            Assert.Equal(day + 1, GameData.resource.data.stage);
        }
    }

    [Fact]
    public void HitsCritAndScaleWithTheMobAndBossMultipliers()
    {
        using (Play play = Day(2))
        {
            play.Do("wait 0.1");
            Shooter shooter = Play.Find("Hand").GetComponentInChildren<Shooter>();
            ShooterStatsheet stats = shooter.GetStats();
            stats.critChance = 100f;
            stats.critDamage = 3f;
            EnemyBase.mobDamage = 2f;
            BossBase.bossDamage = 0.5f;
            // The skeleton at (3, 0) gets 1000 health so that a single hit, even a tripled and
            // doubled one, cannot kill it.
            EnemyBase mob = Play.Spawn(EnemyPool.ID.Skeleton, 3f, 0f);
            Build.Set(mob, "totalHealth", 1000f, "health", 1000f);
            play.Do("hold 960 540");
            // Stops on the first frame whose health differs from 1000, at most 60 frames, so the
            // assertion sees exactly one hit; with damage 10 that would leave 1000 - 10 × 3 × 2 =
            // 940.
            for (int frame = 0; frame < 60 && mob.GetCurrentHealth() == 1000f; frame++)
            {
                Host.Frame();
            }
            Assert.Equal(1000f - stats.damage * 3f * 2f, mob.GetCurrentHealth(), 3);

            // A boss takes the boss multiplier, not the mob one; no crit this time.
            play.Do("release");
            // The skeleton is killed before the boss is spawned.
            mob.OnDamaged(5000f);
            stats.critChance = 0f;
            EnemyBase boss = Play.Spawn(EnemyPool.ID.Gatekeeper, 3f, 0f);
            float total = boss.GetTotalHealth();
            // A Gatekeeper spawned on day 2 has 1700 health.
            Assert.Equal(1700f, total);
            play.Do("hold 960 540");
            for (int frame = 0; frame < 60 && boss.GetCurrentHealth() == total; frame++)
            {
                Host.Frame();
            }
            Assert.Equal(total - stats.damage * 0.5f, boss.GetCurrentHealth(), 3);
        }
    }

    [Fact]
    public void LucifersFrenzyQuickensEachAttack()
    {
        using (Play play = Day(2))
        {
            play.Do("wait 0.1");
            EnemyBase boss = Play.Spawn(EnemyPool.ID.Lucifer, 2f, 0f);
            List<float> attacks = new List<float>();
            EnemyState last = null;
            float entered = 0f;
            // At most 300 frames, stopping once four attacks have been timed.
            for (int frame = 0; frame < 30 * 10 && attacks.Count < 4; frame++)
            {
                Host.Frame();
                // On each change of state, if the state just left was an attack, its length is the
                // time since it was entered; the new state and its start time are then recorded.
                if (boss.activeState != last)
                {
                    if (last is LuciferAttackState)
                    {
                        attacks.Add(Time.timeSinceLevelLoad - entered);
                    }
                    last = boss.activeState;
                    entered = Time.timeSinceLevelLoad;
                }
            }
            // Each attack of the frenzy plays 1.3 times faster than the one before.
            Assert.Equal(4, attacks.Count);
            for (int i = 1; i < 4; i++)
            {
                // Each attack must last its predecessor's time divided by 1.3, give or take 0.04
                // s: 1.3 s, then about 1.0 s, then about 0.77 s.
                Assert.InRange(attacks[i], attacks[i - 1] / 1.3f - 0.04f, attacks[i - 1] / 1.3f + 0.04f);
            }

            // The frenzy raised its damage; the same boss, killed and taken from the pool again, hits for 1.
            KillAll();
            play.Do("wait 5");
            int health = int.Parse(Play.Text("BaseHealth"));
            // The pool hands back the very same object, so any damage the frenzy raised would
            // still be on it unless it is reset.
            Assert.Same(boss, Play.Spawn(EnemyPool.ID.Lucifer, 2f, 0f));
            // Runs at most 60 frames, until the base health label changes.
            for (int frame = 0; frame < 30 * 2 && Play.Text("BaseHealth") == health.ToString(); frame++)
            {
                Host.Frame();
            }
            Assert.Equal(health - 1, int.Parse(Play.Text("BaseHealth")));
        }
    }

    [Fact]
    public void WavesComeOneAtATimeAndClearingTheLastWins()
    {
        using (Play play = Day(1, 3))
        {
            // A replayed day: no story, no tutorial; three waves, a node each on the progress bar.
            play.Do("wait 0.1");
            Assert.True(GameStateHandler.IsState(GameStateHandler.State.Game));
            // One node per wave on the progress bar means three waves.
            Assert.Equal(3, Play.Find("StageProgress").transform.childCount);
            play.Do("wait 1.5");
            Assert.Equal(0, EnemyBase.count);
            play.Do("wait 1");
            Assert.Equal(2, EnemyBase.count);
            // Five more seconds and still two enemies: the next wave waits until this one is
            // cleared.
            play.Do("wait 5");
            Assert.Equal(2, EnemyBase.count);
            KillAll();
            play.Do("wait 1.2");
            Assert.Equal(0, EnemyBase.count);
            play.Do("wait 2");
            Assert.Equal(3, EnemyBase.count);
            KillAll();
            // Within 3.2 s of the second wave's clearing the third, of three enemies, is in play,
            // and no victory has been shown yet.
            play.Do("wait 3.2");
            Assert.Equal(3, EnemyBase.count);
            Assert.Null(Play.Find("Next"));
            KillAll();
            play.Do("wait 1.2");
            Assert.Contains("VictoryDay: DAY 1 CLEARED", play.Do("show"));
            GameData.LoadData();
            Assert.Equal(2, GameData.resource.data.stage);
            // The win moves the stage on but leaves the furthest day at 3, never lowering it.
            Assert.Equal(3, GameData.statistic.data.maxStage);
        }
    }

    [Fact]
    public void EveryFifthDayIsABossDayAndEnemiesGrowWithTheDay()
    {
        // Normal days repeat the four stages; boss days the four bosses, from day 25 again.
        string[][] days = { new[] { "4", "Graveyard" }, new[] { "6", "Fields" }, new[] { "9", "Outskirts" }, new[] { "25", "Gate" }, new[] { "35", "Peak" } };
        foreach (string[] d in days)
        {
            using (Play play = Day(int.Parse(d[0])))
            {
                play.Do("wait 0.1");
                // The stage built for the day is the first child of StageManager, named with
                // Unity's "(Clone)" suffix.
                Assert.Equal(d[1] + "(Clone)", Play.Find("StageManager").transform.GetChild(0).name);
                if (d[0] == "25")
                {
                    // Day 25's Gatekeeper has 4000 health, against 1700 on day 2.
                    Assert.Equal(4000f, Play.Spawn(EnemyPool.ID.Gatekeeper, 3f, 0f).GetTotalHealth());
                }
            }
        }
        // Past day 50 the health formula is multiplied: (1.75 + 0.25) ^ 1.08 on day 55.
        using (Play play = Day(55))
        {
            play.Do("wait 0.1");
            Assert.Equal(14798f, Play.Spawn(EnemyPool.ID.Gatekeeper, 3f, 0f).GetTotalHealth());
        }
    }

    [Fact]
    public void SlowsFreezesBurnsAndPushesActOnAnEnemy()
    {
        using (Play play = Day(2))
        {
            play.Do("wait 0.1");
            EnemyBase enemy = Play.Spawn(EnemyPool.ID.Skeleton, 4f, 3f);
            Transform t = enemy.transform;
            play.Do("wait 1");
            // After one second at x 3.3 it has walked left 0.7 units from x 4.
            Assert.Equal(3.3f, t.position.x, 2);

            enemy.OnSlow(new SlowEffect { percent = 0.5f, duration = 2f });
            play.Do("wait 1");
            // Under a half slow it covers 0.35 units in the next second, reaching 2.95.
            Assert.Equal(2.95f, t.position.x, 2);
            enemy.OnSlow(new SlowEffect { percent = 1f, duration = 0.5f });
            Assert.True(enemy.IsFrozen());
            play.Do("wait 0.4");
            Assert.Equal(2.95f, t.position.x, 2);
            play.Do("wait 0.2");
            Assert.False(enemy.IsFrozen());
            // GetSlowPercent reads as a speed factor: 1 with no slow, 0.5 here because the half
            // slow, 1.6 s into its 2 s, is still running once the freeze has ended.
            Assert.Equal(0.5f, enemy.GetSlowPercent());
            play.Do("wait 1");
            Assert.Equal(1f, enemy.GetSlowPercent());

            // A burn: 4 ticks of 5 in a second.
            float health = enemy.GetCurrentHealth();
            enemy.OnDoT(new DoTEffect { damagePerTick = 5f, duration = 1f, tickRate = 0.25f });
            play.Do("wait 1.1");
            // A tick every 0.25 s over one second is 4 ticks of 5, 20 in all; the extra 0.1 s lets
            // the last tick land.
            Assert.Equal(health - 20f, enemy.GetCurrentHealth());

            // Held frozen, a push carries it right, never past the spawn line.
            enemy.OnSlow(new SlowEffect { percent = 1f, duration = 5f });
            float x = t.position.x;
            enemy.OnProjectileKnockback(Vector3.right * 2f);
            play.Do("wait 1");
            // Even while frozen, a push of 2 moves it about 2 to the right within a second.
            Assert.InRange(t.position.x - x, 1.9f, 2.1f);
            enemy.OnProjectileKnockback(Vector3.right * 50f);
            play.Do("wait 3");
            // A push of 50 ends near x 10, and from there a further push moves it not at all.
            Assert.InRange(t.position.x, 9.7f, 10.3f);
            x = t.position.x;
            enemy.OnProjectileKnockback(Vector3.right * 2f);
            play.Do("wait 1");
            Assert.Equal(x, t.position.x);

            // The dead take no slows.
            enemy.OnDamaged(100000f);
            enemy.OnSlow(new SlowEffect { percent = 0.5f, duration = 2f });
            // A dead enemy reads 0 and the new slow is not applied.
            Assert.Equal(0f, enemy.GetSlowPercent());
        }
    }

    [Fact]
    public void CoinsArePickedUpAndABossDayDropsOneCrate()
    {
        using (Play play = new Play(Scenes.Campaign, () =>
        {
            GameData.resource.data.stage = 5;
            GameData.statistic.data.maxStage = 5;
            // Gold_Multiplier level 5 gives ×1.5: a pickup of 7 becomes 10.5, truncated to 10.
            GameData.skill.data.skill[(int)SKILL.Gold_Multiplier].level = 5;
        }))
        {
            play.Do("wait 0.1");
            // Gold times the skill (x1.5, truncated), picked up by dragging over it; none for 0.
            GoldManager.GeneratePickup(new Vector3(2f, 3f, 0f), Resource.GOLD, 7);
            GoldManager.GeneratePickup(new Vector3(-2f, 3f, 0f), Resource.GOLD, 0);
            // Holding on the coin's name drags over it, which collects it.
            play.Do("hold GoldCoin(Clone)", "wait 0.1", "release");
            Assert.Equal(10, GameData.resource.data.gold);
            Assert.Null(Play.Find("GoldCoin(Clone)"));
            Assert.Contains("Gold: 10", play.Do("show"));

            // One crate on a first visit to a fifth day; left alone, it is taken when it times out.
            GoldManager.GeneratePickup(new Vector3(-2f, 3f, 0f), Resource.CRATE, 5);
            GoldManager.GeneratePickup(new Vector3(-2f, 2f, 0f), Resource.CRATE, 5);
            // Two crates are made but only one is counted; at 4.8 s it is still waiting, and by
            // 5.1 s it has timed out and been collected.
            play.Do("wait 4.8");
            Assert.Equal(0, GameData.resource.data.crate);
            Assert.NotNull(Play.Find("Crate(Clone)"));
            play.Do("wait 0.3");
            Assert.Equal(1, GameData.resource.data.crate);
            Assert.Null(Play.Find("Crate(Clone)"));

            // Quitting from the pause screen keeps what was picked up.
            play.Do("tap Pause");
            // While paused the Pause button itself is gone.
            Assert.Null(Play.Find("Pause"));
            play.Do("tap Quit", "wait 1");
            Assert.Equal(Scenes.Shop, Host.sceneName);
            GameData.LoadData();
            Assert.Equal(10, GameData.resource.data.gold);
            Assert.Equal(1, GameData.resource.data.crate);
            // The day was not won, so the stage stays 5.
            Assert.Equal(5, GameData.resource.data.stage);
        }
        using (Play play = Day(5, 7))
        {
            play.Do("wait 0.1");
            GoldManager.GeneratePickup(Vector3.zero, Resource.CRATE, 1);
            // Day(5, 7) is a replay, so no crate is spawned at all.
            Assert.Null(Play.Find("Crate(Clone)"));
        }
    }

    [Fact]
    public void EquippedHeroesShootAndDay3TeachesSpells()
    {
        using (Play play = new Play(Scenes.Campaign, () =>
        {
            GameData.resource.data.stage = 3;
            GameData.statistic.data.maxStage = 3;
            GameData.hero.data.heroList[0] = new HeroData { level = 1 };
            GameData.hero.data.equippedHeroes[0] = 0;
        }))
        {
            Assert.Contains("SpellHint", play.Do("wait 0.1", "show"));
            Assert.Equal(1, Play.Find("HeroSlot0").transform.childCount);
            // With nothing held the player fires no shots, so all damage dealt in these 12 seconds
            // comes from the equipped hero.
            play.Do("wait 12");
            Assert.True(GameplayStatistics.damageDealt > 0);
            Assert.Equal(0, GameplayStatistics.shotsFired);
            // A counted spell hides the spell hint within 0.1 s.
            GameplayStatistics.spellsCasted = 1;
            Assert.DoesNotContain("SpellHint", play.Do("wait 0.1", "show"));
        }
    }

    private static void KillAll()
    {
        foreach (GameObject go in Host.SceneObjects())
        {
            EnemyBase enemy = go.GetComponent<EnemyBase>();
            // Only active objects are hit, so enemies already returned to the pool are skipped;
            // 100000 exceeds every health these tests use, the largest being 14798.
            if (enemy != null && go.activeInHierarchy)
            {
                enemy.OnDamaged(100000f);
            }
        }
    }
}

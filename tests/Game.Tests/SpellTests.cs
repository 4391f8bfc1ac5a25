// Casting spells in battle and the Spells tab, and the rules they rest on (mana and
// cooldown refusals, prices, the loadout drag, and the spells' effects on enemies).
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays campaign battles and the shop's Spells tab as scripts of taps, holds, moves and waits,
/// then checks mana, cooldown labels, enemy health and position, and stored GameData. Battle and
/// Shop return a Play whose setup lambda writes into the global GameData before the scene runs.
/// Drop turns a world point into screen pixels through the Main Camera so a drag can end on an
/// enemy. Mana reads the BaseMana label, and Unit works out the expected damage unit, so every
/// health check is a multiple of it. Shop tests call GameData.LoadData before asserting, so they
/// read what the game stored rather than what is only in memory.
/// </summary>
public class SpellTests
{
    /// <summary>
    /// A replayed campaign day (no cinematic, no tutorial) with these spells in the loadout.
    /// </summary>
    private static Play Battle(int day, params SPELL[] spells)
    {
        // Passing null for the extra setup leaves only the stage and the loadout changed.
        return Battle(day, null, spells);
    }

    private static Play Battle(int day, Action more, params SPELL[] spells)
    {
        return new Play(Scenes.Campaign, () =>
        {
            GameData.resource.data.stage = day;
            GameData.statistic.data.maxStage = day + 1;
            // Clearing before AddRange makes the loadout exactly the given spells, in order, with
            // SPELL.Null entries standing as empty slots.
            GameData.spell.data.equippedSpells.Clear();
            GameData.spell.data.equippedSpells.AddRange(spells);
            // This runs last, so it can override anything set above, such as a skill level.
            more?.Invoke();
        });
    }

    /// <summary>
    /// The shop on that day, its unlock animations already seen, after more setup.
    /// </summary>
    private static Play Shop(int day, Action setup)
    {
        return new Play(Scenes.Shop, () =>
        {
            GameData.resource.data.stage = day;
            // Unlike Battle, maxStage equals the day here.
            GameData.statistic.data.maxStage = day;
            Array.Fill(GameData.resource.data.tabUnlocked, true);
            Array.Fill(GameData.spell.data.spellUnlocked, true);
            // Setup runs after the unlock fills, so a test can still change anything they set.
            setup();
        });
    }

    /// <summary>
    /// Drags the spell from its button onto that world point and lets go.
    /// </summary>
    private static string Drop(Play play, SPELL spell, Vector3 at)
    {
        // The drag commands take screen pixels, so the world point is projected through the
        // scene's main camera first.
        Vector3 p = Play.Find<Camera>("Main Camera").WorldToScreenPoint(at);
        // Returns the Play output for the whole hold, move and release sequence.
        return play.Do("hold Cast" + spell, "move " + p.x + " " + p.y, "release");
    }

    private static int Mana()
    {
        // The label must hold a plain integer, or int.Parse throws and the test fails.
        return int.Parse(Play.Text("BaseMana"));
    }

    /// <summary>
    /// The spell damage unit: the player's damage times the weapon's and the skill's spell damage.
    /// </summary>
    private static float Unit()
    {
        // For example, damage 10 with both multipliers at 1 gives a unit of 10, so a two-unit hit
        // takes 20 health.
        return GameData.GetPlayerStat(STAT.Damage) * GameData.GetWeaponStat("spell_damage", 1) * GameData.GetSkillStat(SKILL.Spell_Damage);
    }

    [Fact]
    public void SpellsAreCastByTapAndByDragSpendingManaAndCoolingDown()
    {
        using (Play play = Battle(8, SPELL.Attack, SPELL.IceShard))
        {
            // The bar lists each equipped spell's mana cost, so the show output is searched for
            // both costs.
            string bar = play.Do("wait 1", "show");
            Assert.Contains("AttackMana: 10", bar);
            Assert.Contains("IceShardMana: 15", bar);
            EnemyBase goblin = Play.Spawn(EnemyPool.ID.Goblin, 3f, 0f);
            float health = goblin.GetCurrentHealth();
            // By 5.5 s the bar reads 100, the value the spends below count down from.
            play.Do("wait 5.5");
            Assert.Equal(100, Mana());

            string shown = play.Do("tap CastAttack", "wait 0.2", "show");
            // The tap cast costs Attack's 10 mana: 100 − 10 = 90.
            Assert.Equal(90, Mana());
            // Matching only "2." accepts any fraction, so small timing drift in the 0.2 s wait
            // does not fail the check.
            Assert.Contains("AttackCooldown: 2.", shown);
            Assert.DoesNotContain("IceShardCooldown", shown);
            // A tap with no target point still hits the goblin for 2 units. The 2 is a
            // decimal-place tolerance.
            Assert.Equal(health - 2 * Unit(), goblin.GetCurrentHealth(), 2);

            Drop(play, SPELL.IceShard, goblin.transform.position);
            play.Do("wait 0.2");
            // X is sampled after the freeze has landed, so an unchanged x 0.5 s later shows the
            // goblin is held in place.
            float x = goblin.transform.position.x;
            play.Do("wait 0.5");
            // 90 − 15 for the ice shard leaves 75.
            Assert.Equal(75, Mana());
            Assert.True(goblin.IsFrozen());
            Assert.Equal(x, goblin.transform.position.x, 3);
            // 2 units from Attack plus 2 from the ice shard make the 4.
            Assert.Equal(health - 4 * Unit(), goblin.GetCurrentHealth(), 2);
            Assert.Contains("IceShardCooldown: 5.", play.Do("show"));
            // The tap cast and the drag cast are counted alike.
            Assert.Equal(2, GameplayStatistics.spellsCasted);
        }
    }

    [Fact]
    public void CastsAreRefusedOnCooldownWithoutManaAndWhenLetGoOnTheButton()
    {
        using (Play play = Battle(8, SPELL.Attack, SPELL.IceShard))
        {
            // A tap at 1 s is refused because the spell is still cooling down at battle start, so
            // the full 100 mana is untouched.
            play.Do("wait 1", "tap CastAttack");
            Assert.Equal(100, Mana());
            // The pause screen covers the bar until the countdown is over.
            Assert.Contains("no active object named CastAttack", play.Do("wait 6", "tap Pause", "tap CastAttack"));
            // Mana is unchanged because the refused tap spent nothing.
            Assert.Equal(100, Mana());
            // After resuming, the first tap casts and the second falls inside the new cooldown, so
            // only one 10-mana cost is taken.
            play.Do("tap Resume", "wait 3.2", "tap CastAttack", "tap CastAttack");
            Assert.Equal(90, Mana());

            // Dragging out and back onto the button before release cancels the cast, so no mana is
            // spent and no cooldown label appears.
            play.Do("hold CastIceShard", "move 1200 600", "move CastIceShard", "release");
            Assert.Equal(90, Mana());
            Assert.Null(Play.Find("IceShardCooldown"));

            // 90 − 85 leaves 5. After 3 s the bar reads 6, still under Attack's 10, so the
            // out-of-mana marker shows and the tap spends nothing.
            Base.UseMana(85);
            play.Do("wait 3");
            Assert.NotNull(Play.Find("AttackOutOfMana"));
            play.Do("tap CastAttack");
            Assert.Equal(6, Mana());
            Assert.Null(Play.Find("AttackCooldown"));
        }

        // The cooldown skill takes its percent off every cooldown.
        using (Play play = Battle(8, () => GameData.skill.data.skill[(int)SKILL.Spell_Cooldown_Reduction].level = 5, SPELL.Attack))
        {
            play.Do("wait 3", "tap CastAttack");
            // At skill level 5 the cast at 3 s shows a cooldown starting 2.6.
            Assert.Contains("AttackCooldown: 2.6", play.Do("show"));
        }
    }

    [Fact]
    public void ASpellAfterAnEmptySlotStillReachesTheBar()
    {
        // The first slot is empty and IceShard sits in the second.
        using (Play play = Battle(8, SPELL.Null, SPELL.IceShard))
        {
            play.Do("wait 1");
            Assert.NotNull(Play.Find("CastIceShard"));
            // The empty slot gets no button, and the spell after it still gets one.
            Assert.Null(Play.Find("CastAttack"));
        }
    }

    [Fact]
    public void SpellsBurnFreezeSlowPushPullAndCut()
    {
        // A hit per cast, and again from the pooled animation on the next cast.
        using (Play play = Battle(24, SPELL.Attack))
        {
            EnemyBase goblin = Play.Spawn(EnemyPool.ID.Goblin, 3f, 0f);
            float health = goblin.GetCurrentHealth();
            // The 3.5 s waits cover the opening cooldown and the gap between the two casts, so
            // both casts land.
            play.Do("wait 3.5", "tap CastAttack", "wait 3.5", "tap CastAttack", "wait 0.5");
            Assert.Equal(health - 4 * Unit(), goblin.GetCurrentHealth(), 2);
        }

        // Fireball: 3 units on the hit, then a burn of 2 units over 3 s.
        using (Play play = Battle(24, SPELL.Fireball))
        {
            // The goblin is spawned after the wait, so its health is read just before the drop.
            play.Do("wait 5.5");
            EnemyBase goblin = Play.Spawn(EnemyPool.ID.Goblin, 3f, 0f);
            float health = goblin.GetCurrentHealth();
            Drop(play, SPELL.Fireball, goblin.transform.position);
            play.Do("wait 0.3");
            Assert.Equal(health - 3 * Unit(), goblin.GetCurrentHealth(), 2);
            play.Do("wait 3.2");
            Assert.Equal(health - 5 * Unit(), goblin.GetCurrentHealth(), 2);
        }

        // Ice shard: frozen in place for 1.5 s, then walking again.
        using (Play play = Battle(24, SPELL.IceShard))
        {
            play.Do("wait 6.5");
            EnemyBase goblin = Play.Spawn(EnemyPool.ID.Goblin, 3f, 0f);
            Drop(play, SPELL.IceShard, goblin.transform.position);
            play.Do("wait 0.2");
            float x = goblin.transform.position.x;
            // The whole second after sampling still falls inside the 1.5 s freeze.
            play.Do("wait 1");
            Assert.Equal(x, goblin.transform.position.x, 3);
            play.Do("wait 1");
            Assert.False(goblin.IsFrozen());
            // At 2.2 s after the drop the freeze is over, and the goblin has walked left by more
            // than 0.2.
            Assert.True(goblin.transform.position.x < x - 0.2f);
        }

        // Genesis: slowed by 40 % and hurt tick by tick while inside.
        using (Play play = Battle(24, SPELL.Genesis))
        {
            play.Do("wait 12.5");
            EnemyBase goblin = Play.Spawn(EnemyPool.ID.Goblin, 3f, 0f);
            float health = goblin.GetCurrentHealth();
            Drop(play, SPELL.Genesis, goblin.transform.position);
            play.Do("wait 1");
            // The 0.4 slow leaves a movement multiplier of 0.6.
            Assert.Equal(0.6f, goblin.movementMultiplier, 3);
            float once = goblin.GetCurrentHealth();
            play.Do("wait 1");
            // Two readings a second apart, both falling, show damage keeps ticking while the
            // goblin stays inside.
            Assert.True(once < health && goblin.GetCurrentHealth() < once);
        }

        // Gust: pushed back (to the right) by its knockback.
        using (Play play = Battle(24, SPELL.Gust))
        {
            play.Do("wait 6.5");
            EnemyBase goblin = Play.Spawn(EnemyPool.ID.Goblin, 3f, 0f);
            float x = goblin.transform.position.x;
            Drop(play, SPELL.Gust, goblin.transform.position);
            play.Do("wait 0.5");
            // The push moves it right, against its walk, by more than 1 within 0.5 s.
            Assert.True(goblin.transform.position.x > x + 1f);
        }

        // Tornado: an enemy beside it is pulled to its centre.
        using (Play play = Battle(24, SPELL.Tornado))
        {
            play.Do("wait 10.5");
            EnemyBase goblin = Play.Spawn(EnemyPool.ID.Goblin, 3f, 0f);
            // It stands 1.2 below the goblin's row. Ending near y 0 shows it was drawn toward the
            // tornado dropped on the goblin.
            EnemyBase beside = Play.Spawn(EnemyPool.ID.Goblin, 4.2f, -1.2f);
            Drop(play, SPELL.Tornado, goblin.transform.position);
            play.Do("wait 2");
            Assert.True(Mathf.Abs(beside.transform.position.y) < 0.3f);
            Assert.True(beside.GetCurrentHealth() < beside.GetTotalHealth());
        }

        // Zap: 2 units and 5 % of the target's health.
        using (Play play = Battle(24, SPELL.Zap))
        {
            play.Do("wait 5.5");
            EnemyBase goblin = Play.Spawn(EnemyPool.ID.Goblin, 3f, 0f);
            float health = goblin.GetCurrentHealth();
            Drop(play, SPELL.Zap, goblin.transform.position);
            play.Do("wait 0.3");
            // For example, with health 100 and a unit of 10, the goblin ends at 100 − 20 − 5 = 75.
            Assert.Equal(health - 2 * Unit() - 0.05f * health, goblin.GetCurrentHealth(), 2);
        }
    }

    [Fact]
    public void SpellsTabBuysUpgradesEquipsAndBuysASlot()
    {
        using (Play play = Shop(3, () =>
        {
            GameData.resource.data.gold = 500;
            GameData.resource.data.ruby = 100;
        }))
        {
            // Fireball is listed under Tier2, with its first upgrade at 30 gold.
            play.Do("wait 1", "tap SpellsTab", "wait 1", "tap Tier2", "wait 0.5");
            Assert.Contains("FireballPrice: 30", play.Do("show"));
            // Two upgrades cost 30 then 45, which brings the level to 2 and the gold to 500 − 75 =
            // 425.
            play.Do("tap UpgradeFireball", "wait 0.2", "tap UpgradeFireball", "wait 0.2");

            // The 0.6 s hold lets the drag begin. At day 3 the loadout has the single slot
            // SpellSlot1.
            play.Do("hold SpellFireball", "wait 0.6", "move SpellSlot1", "release", "wait 0.2");
            GameData.LoadData();
            Assert.Equal(2, GameData.spell.data.GetSpellLevel(SPELL.Fireball));
            Assert.Equal(500 - 30 - 45, GameData.resource.data.gold);
            Assert.Equal(new[] { SPELL.Fireball }, GameData.spell.data.equippedSpells);

            // Dropping the equipped spell on SpellCancel empties the slot. The confirmed slot
            // purchase then adds a second empty slot for 20 rubies, 100 → 80.
            play.Do("hold SpellSlot1", "move SpellCancel", "release", "wait 0.2");
            play.Do("tap BuySpellSlot", "wait 0.2", "tap Buy", "wait 0.2");
            GameData.LoadData();
            Assert.Equal(new[] { SPELL.Null, SPELL.Null }, GameData.spell.data.equippedSpells);
            Assert.Equal(80, GameData.resource.data.ruby);
        }
    }

    [Fact]
    public void UpgradesAndSlotsAreRefusedWithoutTheirPrice()
    {
        using (Play play = Shop(3, () =>
        {
            GameData.resource.data.gold = 40;
            GameData.resource.data.ruby = 30;
            // Level 5 is Attack's top level, so its upgrade button shows MAX instead of buying.
            GameData.spell.data.spellList[(int)SPELL.Attack] = 5;
        }))
        {
            play.Do("wait 1", "tap SpellsTab", "wait 1");
            Assert.Contains("Max: MAX", play.Do("tap UpgradeAttack", "show"));
            // The first Fireball upgrade takes 30 of the 40 gold, which leaves 10 and level 1. The
            // second costs 45 and is refused.
            play.Do("tap Tier2", "wait 0.5", "tap UpgradeFireball", "wait 0.2", "tap UpgradeFireball");
            Assert.Contains("FireballPrice: 45", play.Do("show"));
            // The first slot purchase takes 20 of the 30 rubies. The second finds only 10 and is
            // refused, so two slots remain.
            play.Do("tap BuySpellSlot", "tap Buy", "tap BuySpellSlot", "tap Buy");
            GameData.LoadData();
            Assert.Equal(5, GameData.spell.data.GetSpellLevel(SPELL.Attack));
            Assert.Equal(1, GameData.spell.data.GetSpellLevel(SPELL.Fireball));
            Assert.Equal(10, GameData.resource.data.gold);
            Assert.Equal(2, GameData.spell.data.equippedSpells.Count);
            Assert.Equal(10, GameData.resource.data.ruby);
        }
    }

    [Fact]
    public void LoadoutDragsNeedAHoldAnUnlockedSlotAndSwapEquippedSpells()
    {
        using (Play play = Shop(3, () =>
        {
            GameData.spell.data.equippedSpells.Clear();
            // Two spells fill the two slots open at day 3.
            GameData.spell.data.equippedSpells.AddRange(new[] { SPELL.Attack, SPELL.IceShard });
        }))
        {
            play.Do("wait 1", "tap SpellsTab", "wait 1");
            // A 0.2 s hold is too short to start a drag, so the release on slot 1 equips nothing.
            play.Do("hold SpellGust", "wait 0.2", "move SpellSlot1", "release", "wait 1");
            // Slot 3 is not unlocked, so this drop is refused.
            play.Do("hold SpellGust", "wait 0.6", "move SpellSlot3", "release", "wait 0.2");
            // Dragging slot 1's spell onto slot 2 swaps the two equipped spells rather than
            // overwriting one.
            play.Do("hold SpellSlot1", "move 960 500", "move SpellSlot2", "release", "wait 0.2");
            GameData.LoadData();
            Assert.Equal(new[] { SPELL.IceShard, SPELL.Attack }, GameData.spell.data.equippedSpells);
        }
    }
}

// Weapons and heroes, played in the shop and then in battle, and the rules they rest on.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test seeds the static GameData in a setup callback, drives a scene with Play.Do steps, then
/// checks the screen and, after Reload, the saved values. One Play's changes do not reach the next,
/// as the second block of the weapon refusal test shows.
/// </summary>
public class ArmoryTests
{
    /// <summary>
    /// The shop on day 4 (the weapon and hero tabs open, their unlocks already seen), changed first
    /// by setup, showing the tab named tab. Today is a replay of day 3, so battles start at once.
    /// </summary>
    private static Play Shop(string tab, Action setup)
    {
        Play play = new Play(Scenes.Shop, () =>
        {
            GameData.statistic.data.maxStage = 4;
            GameData.resource.data.stage = 3;
            Array.Fill(GameData.resource.data.tabUnlocked, true);
            Array.Fill(GameData.stat.data.statUnlocked, true);
            Array.Fill(GameData.spell.data.spellUnlocked, true);
            // setup runs after the common values, so a test can overwrite any of them.
            setup();
        });
        play.Do("wait 1", "tap " + tab, "wait 0.5");
        return play;
    }

    /// <summary>
    /// Puts a weapon of that id and level into slot, already seen and found daysAgo days before
    /// now, and marks the id discovered. For example, Own(0, 0, 10, 3) gives a level 10 weapon 0 in
    /// slot 0, found three days ago.
    /// </summary>
    private static void Own(int slot, int id, int level = 1, int daysAgo = 0)
    {
        WeaponData weapon = new WeaponData();
        weapon.Discover(id, level);
        weapon.isNew = false;
        weapon.dateFound = DateTime.Now.AddDays(-daysAgo);
        GameData.weapon.data.weaponList[slot] = weapon;
        GameData.weapon.data.weaponDiscovered[id] = true;
    }

    /// <summary>
    /// Gives the player each listed hero at level 1; heroes not listed keep whatever the setup gave
    /// them.
    /// </summary>
    private static void Heroes(params int[] heroes)
    {
        foreach (int id in heroes)
        {
            GameData.hero.data.heroList[id] = new HeroData { level = 1 };
        }
    }

    /// <summary>
    /// The names of the rows under list, in their shown order.
    /// </summary>
    private static string Rows(string list)
    {
        Transform parent = Play.Find(list).transform;
        List<string> names = new List<string>();
        for (int i = 0; i < parent.childCount; i++)
        {
            names.Add(parent.GetChild(i).name);
        }
        return string.Join(",", names);
    }

    private static string WeaponName(int id)
    {
        return GameDirectory.weapon.Get(id).weaponName;
    }

    private static int HeroId(string name)
    {
        HeroDirectory directory = HeroParts.Directory().GetComponent<HeroDirectory>();
        // The loop has no upper bound and stops only at a matching prefab name, so name must
        // belong to a hero in the directory.
        for (int id = 0; ; id++)
        {
            if (directory.Get(id).content.name == name)
            {
                return id;
            }
        }
    }

    /// <summary>
    /// The saves as written to disk.
    /// </summary>
    private static void Reload()
    {
        GameData.LoadData();
    }

    [Fact]
    public void CrateRevealsAWeapon_EquipSellAndSlots_TheCampaignShootsIt()
    {
        string data;
        using (Play play = Shop("WeaponsTab", () =>
        {
            GameData.resource.data.crate = 1;
            GameData.resource.data.ruby = 30;
            // Slot 1 gets weapon 2, the Longbow equipped below, while the starting Pistol, weapon
            // 0, stays in slot 0.
            Own(1, 2);
        }))
        {
            data = play.data;
            play.Do("tap OpenCrate", "wait 1");
            // The crate's weapon is random, so its name is read from the reveal, and its row and
            // saved entry are looked up by that name.
            string found = Play.Text("RevealedWeapon");
            play.Do("tap CloseWeaponReveal", "wait 0.5");
            Assert.NotNull(Play.Find(found));
            Reload();
            Assert.Equal(0, GameData.resource.data.crate);
            Assert.Contains(GameData.weapon.data.weaponList, w => w != null && WeaponName(w.id) == found);

            float damage = GameData.GetPlayerStat(STAT.Damage);
            play.Do("tap StatsTab", "wait 0.5");
            string shown = Play.Text("DamageValue");
            // Equip the Longbow, then sell the Pistol, which is allowed once it is no longer
            // equipped, and confirm. Then buy more weapon slots with rubies.
            play.Do("tap WeaponsTab", "wait 0.5", "tap Longbow", "tap EquipWeapon", "tap Pistol", "tap SellWeapon", "tap Yes",
                "tap BuyWeaponSlots", "tap Buy", "wait 0.5", "tap StatsTab", "wait 0.5");
            Assert.NotEqual(shown, Play.Text("DamageValue"));
            Reload();
            Assert.Equal("Longbow", WeaponName(GameData.weapon.data.GetEquippedWeapon().id));
            Assert.True(GameData.GetPlayerStat(STAT.Damage) > damage);
            // No setup here gives gold, so the balance is exactly what the Pistol sold for: the
            // common price.
            Assert.Equal(GameDirectory.weapon.GetPrice(RARITY.Common), GameData.resource.data.gold);
            Assert.DoesNotContain(GameData.weapon.data.weaponList, w => w != null && w.id == 0);
            // Five slots to start, as the refusal test shows, plus one purchase of five gives 10.
            Assert.Equal(10, GameData.weapon.data.GetNumSlots());
            Assert.Equal(30 - GameDirectory.weapon.GetExpansionCost(), GameData.resource.data.ruby);
        }
        using (Play battle = new Play(Scenes.Campaign, null, data))
        {
            // Holding a screen point makes the player attack, so an Arrow clone shows that the
            // saved Longbow reached the battle.
            battle.Do("wait 1", "hold 1500 540", "wait 1");
            Assert.NotNull(Play.Find("Longbow(Clone)"));
            Assert.NotNull(Play.Find("Arrow(Clone)"));
        }
    }

    [Fact]
    public void SummonFreeThenWithTickets_DuplicatesLevelUp_EquipBySlotDrag_BuySlot_TheHeroFights()
    {
        string data;
        string first;
        using (Play play = Shop("HeroesTab", () =>
        {
            GameData.resource.data.ticket = 10;
            GameData.resource.data.ruby = 10;
        }))
        {
            data = play.data;
            // The day's first summon is free: it sets freeSummoned and leaves the ten tickets
            // untouched.
            play.Do("tap SummonOne", "wait 1.6");
            first = Play.Text("RevealedHero");
            play.Do("tap CloseHeroReveal", "wait 1", "tap " + first);
            Assert.Equal(first, Play.Text("HeroInfoName"));
            Assert.Equal(10, GameData.resource.data.ticket);

            play.Do("tap SummonTen", "wait 1.6");
            for (int i = 0; i < 10; i++)
            {
                play.Do("tap CloseHeroReveal", "wait 1.6");
            }
            Reload();
            Assert.True(GameData.dailies.data.freeSummoned);
            Assert.Equal(0, GameData.resource.data.ticket);
            int levels = 0;
            foreach (HeroData hero in GameData.hero.data.heroList.Values)
            {
                levels += hero.level;
            }
            // Eleven summons of eight heroes: the ones found again levelled up instead.
            Assert.Equal(11, levels);
            Assert.Contains(GameData.hero.data.heroList.Values, hero => hero.level > 1);
            // The level label wraps Lv in a 70% size tag, so a level 2 hero reads
            // "<size=70%>Lv</size> 2".
            Assert.Equal("<size=70%>Lv</size> " + GameData.hero.data.heroList[HeroId(first)].level,
                Build.Get<TMP_Text>(Play.Find<HeroUI>(first), "heroLevel").text);

            // A hero row is held for 1.2 seconds before it is moved onto a slot. Then the second
            // hero slot is bought with all ten rubies.
            play.Do("tap CloseHeroInfo", "hold " + first, "wait 1.2", "move HeroSlot1", "release", "tap BuyHeroSlot2", "tap Buy", "wait 0.5");
            Reload();
            // -1 is an open empty slot and -2 a locked one. Slot 1 holds the hero, slot 2 was just
            // bought, and four slots stay locked.
            Assert.Equal(new List<int> { HeroId(first), -1, -2, -2, -2, -2 }, GameData.hero.data.equippedHeroes);
            Assert.Equal(0, GameData.resource.data.ruby);
        }
        using (Play battle = new Play(Scenes.Campaign, null, data))
        {
            // Nobody holds the screen: the damage is the hero's.
            battle.Do("wait 8");
            Assert.NotNull(Play.Find(first + "Hero(Clone)"));
            Assert.True(GameplayStatistics.damageDealt > 0);
        }
    }

    [Fact]
    public void Weapons_RefuseSellingTheEquipped_NoCrates_FullInventory_TooFewRubies()
    {
        using (Play play = Shop("WeaponsTab", () =>
        {
            GameData.resource.data.crate = 1;
            // Slot 0 keeps the equipped Pistol and slots 1 to 4 get weapons 1 to 4, which fills
            // all five starting slots.
            for (int slot = 1; slot < 5; slot++)
            {
                Own(slot, slot);
            }
        }))
        {
            play.Do("tap Pistol");
            // The equipped weapon can be neither sold nor equipped again, and tapping Sell opens
            // no confirmation.
            Assert.False(Play.Find<Button>("SellWeapon").interactable);
            Assert.False(Play.Find<Button>("EquipWeapon").interactable);
            play.Do("tap SellWeapon", "wait 0.5");
            Assert.Null(Play.Find("Yes"));

            play.Do("tap OpenCrate", "wait 0.5");
            // With every slot full, the crate asks to buy slots instead. Yes leads to that
            // purchase, which does not go through, so the crate, the slot count and the gold all
            // stay as they were.
            Assert.Equal("Inventory Full", Play.Text("ConfirmHeader"));
            play.Do("tap Yes", "wait 0.5", "tap Buy", "wait 0.5");
            Reload();
            Assert.Equal(1, GameData.resource.data.crate);
            Assert.Equal(5, GameData.weapon.data.GetNumSlots());
            Assert.Equal(0, GameData.weapon.data.weaponList[0].id);
            Assert.Equal(0, GameData.resource.data.gold);
        }
        using (Play play = Shop("WeaponsTab", () => { }))
        {
            // The first block's crate and weapons are gone. With no crate the tap opens the store,
            // and only slot 0 is filled, so 1 is the first empty slot.
            play.Do("tap OpenCrate", "wait 0.5");
            Assert.NotNull(Play.Find("CloseStore"));
            Assert.Null(Play.Find("CloseWeaponReveal"));
            Reload();
            Assert.Equal(1, GameData.weapon.data.GetEmptySlot());
        }
    }

    [Fact]
    public void Heroes_RefuseSummonsWithoutTickets_LockedSlots_TooFewRubies_AndSwapOrUnequipByDrag()
    {
        using (Play play = Shop("HeroesTab", () =>
        {
            // The free summon is spent and there are no tickets, so both summon buttons open the
            // store. Five rubies are below a slot's price.
            GameData.dailies.data.freeSummoned = true;
            GameData.resource.data.ruby = 5;
            Heroes(0, 2);
            // Hero 0 sits in slot 1, and slot 2 is open but empty.
            GameData.hero.data.equippedHeroes[0] = 0;
            GameData.hero.data.equippedHeroes[1] = -1;
        }))
        {
            play.Do("tap SummonOne", "wait 0.5");
            Assert.NotNull(Play.Find("CloseStore"));
            play.Do("tap CloseStore", "tap SummonTen", "wait 0.5");
            Assert.NotNull(Play.Find("CloseStore"));
            play.Do("tap CloseStore", "wait 2");
            Assert.Equal(2, GameData.hero.data.heroList.Count);
            Assert.Null(Play.Find("CloseHeroReveal"));

            play.Do("hold Ranger", "wait 1.2", "move HeroSlot3", "release", "wait 0.5");
            // Ranger, hero 2, is refused on locked slot 3; on slot 1 it replaces hero 0.
            Assert.Equal(-2, GameData.hero.data.equippedHeroes[2]);
            play.Do("hold Ranger", "wait 1.2", "move HeroSlot1", "release", "wait 0.5");
            Assert.Equal(2, GameData.hero.data.equippedHeroes[0]);
            // Dragging slot 1 onto HeroCancel unequips the hero without a long press, and slot 3
            // cannot be bought with 5 rubies.
            play.Do("hold HeroSlot1", "move HeroCancel", "release", "wait 0.5");
            play.Do("tap BuyHeroSlot3", "tap Buy", "wait 0.5");
            // An empty slot starts no drag and leaves the list scrolling; R is no reset on the phone.
            play.Do("hold HeroSlot2", "move HeroSlot1", "release", "key R", "wait 0.5");
            Assert.True(Play.Find<ScrollRect>("HeroScroll").enabled);
            Assert.Equal(2, GameData.hero.data.heroList.Count);
            Reload();
            // Both open slots are now empty, the rest stay locked, and no rubies or tickets were
            // spent.
            Assert.Equal(new List<int> { -1, -1, -2, -2, -2, -2 }, GameData.hero.data.equippedHeroes);
            Assert.Equal(5, GameData.resource.data.ruby);
            Assert.Equal(0, GameData.resource.data.ticket);
        }
    }

    [Fact]
    public void Pools_DrawExactlyTheAskedRarity_AndMostlyCommons()
    {
        WeaponDirectory weapons = WeaponParts.Directory();
        HeroDirectory heroes = HeroParts.Directory().GetComponent<HeroDirectory>();
        WeaponPool weaponPool = WeaponParts.Pool();
        HeroPool heroPool = HeroParts.Pool();
        // Seeding UnityEngine.Random makes the draws repeat from run to run, as long as the pools
        // draw from it.
        UnityEngine.Random.InitState(7);
        foreach (RARITY rarity in new[] { RARITY.Common, RARITY.Rare, RARITY.Epic, RARITY.Legendary })
        {
            for (int i = 0; i < 20; i++)
            {
                Assert.Equal(rarity, weapons.Get(weaponPool.GetFromPool(rarity)).rarity);
                Assert.Equal(rarity, heroes.Get(heroPool.GetFromPool(rarity)).content.GetComponent<HeroContent>().rarity);
            }
        }
        int[] weaponCount = new int[4];
        int[] heroCount = new int[4];
        for (int i = 0; i < 1000; i++)
        {
            // The counts are indexed by (int)rarity, so the four rarities must be 0 to 3, with
            // Common as 0.
            weaponCount[(int)weapons.Get(weaponPool.GetFromPool()).rarity]++;
            heroCount[(int)heroes.Get(heroPool.GetFromPool()).content.GetComponent<HeroContent>().rarity]++;
        }
        // 70/22/5 and 70/23/5 percent, the rest legendary.
        Assert.InRange(weaponCount[0], 640, 760);
        // At 1000 draws, 70% expects 700 (±60) and 22% expects 220 (±50); for heroes, epic plus
        // legendary is 5% + 2% = 7%, about 70 (±40).
        Assert.InRange(weaponCount[1], 170, 270);
        Assert.InRange(heroCount[0], 640, 760);
        Assert.InRange(heroCount[2] + heroCount[3], 30, 110);
        // Two heroes in a hundred are legendary.
        int legendary = 0;
        for (int i = 0; i < 10000; i++)
        {
            legendary += heroes.Get(heroPool.GetFromPool()).content.GetComponent<HeroContent>().rarity == RARITY.Legendary ? 1 : 0;
        }
        // 2% of 10000 is 200, checked within ±40.
        Assert.InRange(legendary, 160, 240);
    }

    [Fact]
    public void Sorting_ByRarityFirst_ThenNameDateAndDps_AgainFlips()
    {
        using (Play play = Shop("WeaponsTab", () =>
        {
            // Finding dates 3, 0, 2 and 1 days back give the newest-first order of weapons 2, 7,
            // 5, 0, that is Longbow, Star Bow, Frost Wand, Pistol. The Pistol is level 10 and the
            // rest are level 1.
            Own(0, 0, 10, 3);
            Own(1, 2, 1, 0);
            Own(2, 5, 1, 2);
            Own(3, 7, 1, 1);
        }))
        {
            Assert.Equal("Star Bow,Frost Wand,Longbow,Pistol", Rows("WeaponRows"));
            // Rarity is the active sort, so tapping it reverses the opening order.
            play.Do("tap SortWeaponsByRarity");
            Assert.Equal("Pistol,Longbow,Frost Wand,Star Bow", Rows("WeaponRows"));
            play.Do("tap SortWeaponsByName");
            Assert.Equal("Frost Wand,Longbow,Pistol,Star Bow", Rows("WeaponRows"));
            play.Do("tap SortWeaponsByDate");
            Assert.Equal("Longbow,Star Bow,Frost Wand,Pistol", Rows("WeaponRows"));
            // The level 10 Pistol leads the DPS order. ▼ marks the active column, and the other
            // columns show no arrow.
            play.Do("tap SortWeaponsByDPS");
            Assert.Equal("Pistol,Star Bow,Frost Wand,Longbow", Rows("WeaponRows"));
            Assert.Equal("▼", Play.Find<Text>("SortWeaponsByDPSArrow").text);
            Assert.True(string.IsNullOrEmpty(Play.Find<Text>("SortWeaponsByDateArrow").text));
        }
        using (Play play = Shop("HeroesTab", () => Heroes(0, 1, 2, 4)))
        {
            Assert.Equal("Witch,Ranger,Scout,Squire", Rows("HeroList"));
            play.Do("tap SortHeroesByDamage");
            Assert.Equal("Witch,Ranger,Squire,Scout", Rows("HeroList"));
            play.Do("tap SortHeroesByDPS");
            Assert.Equal("Ranger,Squire,Scout,Witch", Rows("HeroList"));
            // The first tap sorts names A to Z, as with weapons; the second tap gives the reverse
            // checked here.
            play.Do("tap SortHeroesByName", "tap SortHeroesByName");
            Assert.Equal("Witch,Squire,Scout,Ranger", Rows("HeroList"));
        }
    }
}

/*
 * Owns one static manager per save file, loads them all when the component wakes, saves them on
 * quit, and exposes static lookups that combine saved levels with directory data. Awake must run
 * before any stat getter, because the directory references it sets are static fields read by every
 * Get and stat method. GetPlayerStat merges a stat's base value with skill and equipped-weapon
 * bonuses, each read from its own manager and directory.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameData : MonoBehaviour {
	public static StatDataManager stat = new StatDataManager();
	public static ResourceDataManager resource = new ResourceDataManager();
	public static StatisticDataManager statistic = new StatisticDataManager();
	public static SpellDataManager spell = new SpellDataManager();
	public static WeaponDataManager weapon = new WeaponDataManager();
	public static HeroDataManager hero = new HeroDataManager();
	public static SkillDataManager skill = new SkillDataManager();
	public static DailiesDataManager dailies = new DailiesDataManager();

	[SerializeField] GameObject StatDirectoryPrefab;
	private static StatDirectory statDirectory;

	[SerializeField] GameObject HeroDirectoryPrefab;
	private static HeroDirectory heroDirectory;

	[SerializeField] GameObject SkillDirectoryPrefab;
	private static SkillDirectory skillDirectory;

	[SerializeField] GameObject SpellDirectoryPrefab;
	private static SpellDirectory spellDirectory;

    void Awake() {
        // Resource and statistic data must be loaded before the migration below reads them.
        LoadData();
		
		//data migration code
		if(statistic.data.cumulativeStage == 0) {
			statistic.data.cumulativeStage = resource.data.stage + statistic.data.maxStage * statistic.data.prestigeCount;
			statistic.Save();
		}
		
		//initialize referenc to directories
		statDirectory = StatDirectoryPrefab.GetComponent<StatDirectory>();
		heroDirectory = HeroDirectoryPrefab.GetComponent<HeroDirectory>();
		skillDirectory = SkillDirectoryPrefab.GetComponent<SkillDirectory>();
		spellDirectory = SpellDirectoryPrefab.GetComponent<SpellDirectory>();
    }

    public static void LoadData() {
		resource.Load();
		statistic.Load();
        stat.Load();
        spell.Load();
		weapon.Load();
		hero.Load();
		skill.Load();
		dailies.Load();
    }

    public static void SaveData() {
		resource.Save();
		statistic.Save();
		stat.Save();
		spell.Save();
		weapon.Save();
		hero.Save();
		skill.Save();
		dailies.Save();
    }

    public static void ResetData() {
		resource.Reset();
		statistic.Reset();
		stat.Reset();
		spell.Reset();
		weapon.Reset();
		hero.Reset();
		skill.Reset();
		dailies.Reset();
    }

    void OnApplicationQuit() {
        // Statistics are handed to GameplayStatistics before the files are written.
        GameplayStatistics.SaveStatistics(statistic.data);
        SaveData();
    }
	
	//Directories
	public static StatDirectory GetStatDirectory() {
		return statDirectory;
	}
	
	public static HeroDirectory GetHeroDirectory() {
		return heroDirectory;
	}
	
	public static SkillDirectory GetSkillDirectory(){
		return skillDirectory;
	}
	
	public static SpellDirectory GetSpellDirectory() {
		return spellDirectory;
	}
	
	//Directory Nodes
	public static StatDirectoryNode GetStat(STAT id) {
		return statDirectory.Get(id);
	}
	
	public static HeroDirectoryNode GetHero(int id) {
		return heroDirectory.Get(id);
	}
	
	public static SkillContent GetSkill(SKILL id) {
		return skillDirectory.Get(id);
	}
	
	public static SpellDirectoryNode GetSpell(SPELL id) {
		return spellDirectory.Get(id);
	}

    //Return stat without effect from skill or weapons
    public static float GetRawPlayerStat(STAT id, int level) {
        return statDirectory.GetAttribute(id).GetValue(level);
	}
	
	public static float GetRawPlayerStat(STAT id) {
		// Uses the saved level of the stat, indexed by its enum value.
		return GetRawPlayerStat(id, stat.data.statLevel[(int)id]);
	}
	
	//Complete player stat
	public static float GetPlayerStat(STAT id, int level) {
		// Only the base value uses the level argument; skill and weapon bonuses always come from
		// the saved skill levels and the equipped weapon.
		float stat = statDirectory.GetAttribute(id).GetValue(level);
	
		switch(id) {
		case STAT.Damage:
			// Damage truncates the weapon bonus and scales by the skill value: base 10, weapon
			// 5.7, skill 1.5 gives (10 + 5) * 1.5 = 22.5.
			return (stat + (int)GetWeaponStat("damage", 0))*GetSkillStat(SKILL.Damage);
		case STAT.CriticalDamage:
			return stat +  GetSkillStat(SKILL.Critical_Damage) + GetWeaponStat("crit_damage");
		case STAT.FireRate:
			return stat +  GetSkillStat(SKILL.Firerate) + GetWeaponStat("firerate");
		case STAT.Knockback:
			return stat +  GetSkillStat(SKILL.Knockback) + GetWeaponStat("knockback");
		case STAT.CriticalRate:
			return stat +  GetSkillStat(SKILL.Critical_Chance) + GetWeaponStat("crit");
		case STAT.ProjectileCount:
			return stat + GetWeaponStat("projectile");
		case STAT.Health:
			// Health and Mana also drop the weapon bonus's fraction, while the other stats add it
			// whole.
			return stat + GetSkillStat(SKILL.Health) + (int)GetWeaponStat("health");
		case STAT.Mana:
			return stat +  GetSkillStat(SKILL.Mana) + (int)GetWeaponStat("mana");
		default:
			return stat;
		}
	}
	
	public static float GetPlayerStat(STAT id) {
        return GetPlayerStat(id, stat.data.statLevel[(int)id]);
	}
	
	//Skill
	public static float GetSkillStat(SKILL id) {
		// A null entry falls back to the skill's level-0 value.
		if(skill.data.skill[(int)id] != null)
			return skillDirectory.GetAttribute(id).GetValue(skill.data.skill[(int)id].level);
		else {
			return skillDirectory.GetAttribute(id).GetValue(0);
		}
	}
	
	//Weapon
	public static float GetWeaponStat(string statName, float baseValue = 0) {
		return GetWeaponStat(weapon.data.GetEquippedWeapon(), statName, baseValue);
	}
	
	public static float GetWeaponStat(WeaponData weaponData, string statName, float baseValue = 0) {
		// Weapons without the named stat return baseValue instead.
		WeaponAttributeValue attribute = GameDirectory.weapon.GetStat(weaponData.id, statName);
		if(attribute != null) {
			return attribute.GetValue(weaponData.level);
		}
		
		//no specified weapon stat
		return baseValue;
	}
	
	//Hero
	public static float GetHeroStat(int id, string statName) {
		// Unowned heroes and stats the directory lacks both yield 0.
		if(hero.data.heroList.ContainsKey(id)) {
			UpgradableAttributeValue attribute = heroDirectory.GetStat(id, statName);
			if(attribute != null) {
				return attribute.GetValue(hero.data.heroList[id].level);
			}
		}
		return 0;
	}
}

/*
 * Holds the player's health, mana and mana regeneration; Load replaces the defaults with saved
 * stats and adds the skill bonus to the 0.5 base regen.
 */
using System;

[Serializable]
public class BaseStatsheet {
  public static float baseManaRegen = 0.5f;

  public float health = 100;
  public float mana = 100;
  public float manaRegen = baseManaRegen;

  public void Load () {
    health = GameData.GetPlayerStat (STAT.Health);
    mana = GameData.GetPlayerStat (STAT.Mana);

    manaRegen = baseManaRegen + GameData.GetSkillStat (SKILL.Mana_Regen);
  }
}

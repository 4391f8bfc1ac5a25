/// <summary>
/// The sixteen skills; the value indexes SkillDirectory and skill.dat.
/// </summary>
public enum SKILL
{
    Damage, Firerate, Critical_Chance, Critical_Damage, Knockback, Health, Mana, Mana_Regen,
    Hero_Damage, Spell_Damage, Spell_Cooldown_Reduction, Mob_Damage_Multiplier, Boss_Damage_Multiplier,
    Gold_Multiplier, Elixir_Multiplier, Stage_Retention, NUM_SKILL
}

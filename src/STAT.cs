/// <summary>
/// The player's eight stats; the value indexes StatDirectory, the stat rows and stat.dat. Null lies
/// after NUM_STAT, outside the stored range.
/// </summary>
public enum STAT
{
    Damage, CriticalDamage, FireRate, Knockback, CriticalRate, ProjectileCount, Health, Mana, NUM_STAT, Null
}

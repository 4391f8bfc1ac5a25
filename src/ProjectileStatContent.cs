/// <summary>
/// Formats a stat as projectile count and each projectile's share of total damage, e.g. count 3
/// with total 3 gives "3: 100%".
/// </summary>
public class ProjectileStatContent : StatContent
{
    public override string GetString(float value)
    {
        int count = StatDirectory.GetProjectileCount((int)value);
        float damage = StatDirectory.GetProjectileTotalDamage((int)value) / count;
        return count.ToString() + ": " + (damage * 100).ToString("F0") + "%";
    }
}

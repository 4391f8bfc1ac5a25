/// <summary>
/// The value indexes the hero row's four trait icons.
/// </summary>
public enum HeroTrait
{
    Splash, Burn, Slow, Knockback
}

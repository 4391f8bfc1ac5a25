/// <summary>
/// Ascending, so a higher value is the rarer item; the value indexes the per-rarity arrays.
/// </summary>
public enum RARITY
{
    Common, Rare, Epic, Legendary
}

public static class Rarity
{
    public static string GetName(RARITY rarity)
    {
        return rarity.ToString().ToUpperInvariant();
    }
}

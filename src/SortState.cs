/// <summary>
/// The value indexes the sort buttons.
/// </summary>
public enum SortState
{
    Alphabetical, Rarity, Damage, DPS, Recency
}

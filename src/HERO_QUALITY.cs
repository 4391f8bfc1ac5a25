/// <summary>
/// Two hero loadout slots per quality, so NUM_QUALITY sets the six slots.
/// </summary>
public enum HERO_QUALITY
{
    Low, Medium, High, NUM_QUALITY
}

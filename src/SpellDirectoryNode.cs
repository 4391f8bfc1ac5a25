using UnityEngine;

/// <summary>
/// The fifteen spells, id = row * 3 + tier - 1, so each row holds tiers 1 to 3; the value indexes
/// SpellDirectory and spell.dat. Null and anything above it is an empty slot.
/// </summary>
public enum SPELL
{
    Attack, Fireball, Fireblast,
    IceShard, Frostbite, Blizzard,
    Gust, Gale, Tornado,
    Zap, Bloodrazor, Storm,
    Smite, Genesis, Revelation,
    Null, NUM_SPELL
}

[System.Serializable]
public class SpellDirectoryNode
{
    public SpellContent content;
    public GameObject prefab;
}

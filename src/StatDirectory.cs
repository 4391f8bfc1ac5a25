/*
 * Looks up player stat nodes by STAT, and holds the rules for projectile count and damage by
 * level.
 */
using UnityEngine;

public class StatDirectory : MonoBehaviour
{
    [SerializeField]
    StatDirectoryNode[] node = new StatDirectoryNode[(int)STAT.NUM_STAT];
    public static float projectileDamageGain = 0.2f;
    public static int projectilePerEveryLevel = 3;
    public static int maxProjectiles = 4;

    public StatDirectory()
    {
        for (int i = 0; i < (int)STAT.NUM_STAT; i++)
            node[i].id = (STAT)i;
    }

    public StatDirectoryNode Get(STAT id) { return node[(int)id]; }

    public PlayerAttributeValue GetAttribute(STAT id)
    {
        return Get(id).content.value;
    }

    public static int GetProjectileCount(int level)
    {
        // Level 0 or less gives 1, levels 1 to 3 give 2, levels 4 to 6 give 3, and level 7 and
        // beyond hit the cap of 4.
        return (level <= 0) ? 1 : Mathf.Min(((level - 1) / projectilePerEveryLevel) + 2, maxProjectiles);
    }

    public static float GetProjectileTotalDamage(int level)
    {
        // Level 5 gives 1 + 5 × 0.2 = 2.
        return 1 + (level * projectileDamageGain);
    }
}

/// <summary>
/// The eight daily quest kinds; the value indexes QuestDirectory. NULL, after them, is an empty slot.
/// </summary>
public enum QUEST
{
    KILL_MOBS, KILL_BOSSES, CLEAR_DAYS, CAST_SPELLS, LAND_SHOTS, CRIT_SHOTS, SPEND_GOLD, UPGRADE_STATS, NULL
}

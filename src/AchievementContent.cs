/*
 * Holds one achievement's inspector-set content: its id, icon, texts and a per-level target count,
 * with any level past the last one clamped to it.
 */
using UnityEngine;

public enum ACHIEVEMENT {
	MOBS_KILLED, BOSSES_KILLED, CAMPAIGN_DAYS, STATS_UPGRADED, WEAPONS_DISCOVERED, HEROES_DISCOVERED, QUESTS_COMPLETED, GOLD_ACCUMULATED, ELIXIR_ACCUMULATED, REWIND_COUNT, SHOTS_FIRED, SHOTS_CRIT, SHOTS_LANDED, SPELLS_CASTED, NUM_ID
};

[System.Serializable]
public class AchievementContent {
    public static int NUM_LEVELS = 5;
    
	public ACHIEVEMENT id;
	public Sprite icon;
	public string name;
	public string requirement;
	public int[] count = new int[NUM_LEVELS];
	
	/// <summary>
	/// With five counts, level 7 reads count[4].
	/// </summary>
	public int GetCount(int level) {
		return count[Mathf.Min(level, count.Length-1)];
	}
}

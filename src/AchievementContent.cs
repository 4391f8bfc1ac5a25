using UnityEngine;

public enum ACHIEVEMENT {
	BossHunter, WaveCrusher, CriticalChancer, CriticalDamager, UnderRobe, CardboardArmor, MithrilArmor, FlintStone, LongSword, GoldenSword, Farmer, Merchant, Trader, Bundler, NUM_ID
};

[System.Serializable]
public class AchievementContent {
    public static int NUM_LEVELS = 5;
    
	public ACHIEVEMENT id;
	public Sprite icon;
	public string name;
	public string requirement;
	public int[] count = new int[NUM_LEVELS];
	
	public int GetCount(int level) {
		return count[Mathf.Min(level, count.Length-1)];
	}
}

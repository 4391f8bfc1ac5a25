/*
 * Serves achievement entries by index and reward amounts by level, both assigned in the inspector.
 */
using UnityEngine;

public class AchievementDirectory : MonoBehaviour {
  [SerializeField] private AchievementContent[] node = new AchievementContent[(int)ACHIEVEMENT.NUM_ID];
  [SerializeField] private int[] reward = new int[AchievementContent.NUM_LEVELS];

  public AchievementContent Get(int index) {
    return node[index];
  }

  public int GetReward(int level) {
    // Levels beyond the table reuse its last entry, e.g. level 9 with four rewards returns
    // reward[3].
    return reward[Mathf.Min(level, reward.Length - 1)];
  }
}

using UnityEngine;

/// <summary>
/// A stage prefab: its position is the spawn line and its waves come one after another.
/// </summary>
public class Stage : MonoBehaviour {
  [System.Serializable]
  public class Wave {
    public EnemyContent enemy;
    public StageWave formation;
  }

  public static Vector3 spawnOrigin;

  public Wave[] waves;

  /// <summary>
  /// Gold dropped by every enemy of the stage; read from the prefab, outside the battle too.
  /// </summary>
  public int GetGold (int stageNo) {
    int gold = 0;
    foreach (Wave wave in waves) {
      gold += wave.enemy.GetComponent<EnemyBase> ().GetGold (stageNo) * wave.formation.offsets.Length;
    }
    return gold;
  }
}

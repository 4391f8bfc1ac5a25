using UnityEngine;

/// <summary>
/// A spawn formation: one enemy at each offset from the stage's spawn origin.
/// </summary>
[System.Serializable]
public class StageWave {
  public Vector2[] offsets = { Vector2.zero };
}

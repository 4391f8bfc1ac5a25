using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu (fileName = "StagePool", menuName = "Pool/StagePool")]
public class StagePool : ScriptableObject {
  [SerializeField] private List<GameObject> stages = new List<GameObject> ();

  /// <summary>
  /// Stage prefabs repeat in order; health and gold already grow with the stage number.
  /// </summary>
  public GameObject GetStage (int stageNo) {
    return stages[(stageNo - 1) % stages.Count];
  }
}

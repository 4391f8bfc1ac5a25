/*
 * An asset made from the editor's Pool menu that holds stage waves and returns one at random.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu (fileName = "WavePool", menuName = "Pool/WavePool")]
public class WavePool : ScriptableObject {
  [SerializeField] private List<StageWave> waves = new List<StageWave> ();

  public StageWave GetWave () {
    return waves[Random.Range (0, waves.Count)];
  }
}

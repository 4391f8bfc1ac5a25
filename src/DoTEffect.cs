using UnityEngine;

/// <summary>
/// Damage over time: damagePerTick every tickRate seconds for duration seconds.
/// </summary>
[System.Serializable]
public class DoTEffect {
  public float damagePerTick;
  public float duration;
  public float tickRate;
  public Color statusEffectColor;
  public Color damageColor;

  public int GetNumTicks () {
    return tickRate > 0f ? (int) (duration / tickRate) : 0;
  }

  /// <summary>
  /// damage is the whole burn, split over the ticks; 0 turns the burn off.
  /// </summary>
  public void InitDoT (float damage, float duration, float tickRate) {
    this.duration = duration;
    this.tickRate = tickRate;
    damagePerTick = damage / Mathf.Max (1, GetNumTicks ());
  }
}

using UnityEngine;

/// <summary>
/// Tints added to a sprite's colour (black adds nothing).
/// </summary>
public static class StatusEffectColor {
  public static readonly Color onHit = new Color (0.6f, 0.6f, 0.6f);
  public static readonly Color onImmune = new Color (0.25f, 0.25f, 0.25f);
  public static readonly Color onFrozen = new Color (0f, 0.35f, 0.6f);
  public static readonly Color onSlow = new Color (0.15f, 0.15f, 0.4f);
}

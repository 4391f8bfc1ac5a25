/*
 * Shooter that ignores the aim point and spawns one unrotated projectile at a serialized fixed
 * position; it reports 0 shots when no prefab is set.
 */
using UnityEngine;

public class FixedTargetShooter : Shooter {
  [SerializeField]
  private Vector2 target = Vector2.zero;

  protected override GameObject GenerateProjectile(Vector3 direction, float angle) {
    // Uses the serialized target field, not Fire's parameter of the same name.
    return projectilePool.Instantiate (target, Quaternion.identity);
  }

  public override int Fire (Vector3 target) {
    if (projectilePrefab) {
      GenerateProjectile (Vector3.zero, 0);
      return 1;
    } else return 0;
  }
}

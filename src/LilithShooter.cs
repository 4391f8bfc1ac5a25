/*
 * Shooter for targeted spells: each Fire spawns one pooled spell at a fixed position and hands it
 * the enemy's EnemyBase and the loaded damage, returning 0 when no prefab is set.
 */
using UnityEngine;

public class LilithShooter : TargetedShooter {
  [SerializeField]
  private Vector3 projectilePosition = new Vector3(0, 0, -100);

  protected override int GetProjectilePoolBaseCount() { return 10; }
  protected void GenerateProjectile (GameObject enemy) {
    GameObject p = projectilePool.Instantiate (projectilePosition, Quaternion.identity);
    p.GetComponent<TargetedEnemySpell>().SetTarget (enemy.GetComponent<EnemyBase>(), stats.damage);
  }

  public override int Fire (GameObject enemy) {
    if (projectilePrefab) {
      GenerateProjectile (enemy);
      return 1;
    } else return 0;
  }
}

/*
 * Projectile that splits its hit into a direct share and an explosion share. An enemy hit deals
 * the direct share and pushes the enemy right only when the enemy is to the right of the
 * projectile. DestroyProjectile then spawns a pooled explosion, crit or normal, just ahead of the
 * projectile and gives it the explosion shares of damage and knockback. A border hit removes the
 * projectile without exploding, while an orbital hit explodes it.
 */
using UnityEngine;

public class ExplosiveProjectile : Projectile {
  [SerializeField]
  private float projectileDamageShare = 0.5f;
  [SerializeField]
  private float explosionDamageShare = 0.5f;
  [SerializeField]
  private float projectileKnockbackShare = 0.5f;
  [SerializeField]
  private float explosionKnockbackShare = 0.5f;


  [SerializeField]
  private GameObject explosionPrefab;
  private ObjectPool explosionPool;
  [SerializeField]
  private GameObject critExplosionPrefab;
  private ObjectPool critExplosionPool;

  private float explosionOffset;

  private void Awake() {
    explosionPool = WorldPool.Instantiate (explosionPrefab);
    critExplosionPool = WorldPool.Instantiate (critExplosionPrefab);
    // Half the collider's half-width: a collider 1 unit wide puts the explosion 0.25 units ahead
    // along the travel direction.
    explosionOffset = GetComponent<Collider2D>().bounds.extents.x * 0.5f;
  }

  protected override void ApplyKnockback (EnemyBase enemy) {
    if (stat.knockback > 0 && transform.position.x < enemy.transform.position.x) {
      enemy.OnProjectileKnockback ((Vector3.right * stat.knockback) * projectileKnockbackShare);
    }
  }

  public override void DestroyProjectile() {
    // No explosion spawns once destroyed is true, so repeated calls add no further blasts.
    if (!destroyed) {
      // Crit is rolled here separately from the direct hit; with damage 10, crit damage 2 and both
      // shares 0.5, a crit hit deals 10 and a normal explosion deals 5.
      if (GenerateCrit()) {
        critExplosionPool.Instantiate (rigid.position + (direction * explosionOffset), Quaternion.identity)
          .GetComponentInChildren<ProjectileDamageTrigger>().Set (Mathf.Max (1, GetDamage() * stat.critDamage * explosionDamageShare), stat.knockback * explosionKnockbackShare);
      } else {
        explosionPool.Instantiate (rigid.position + (direction * explosionOffset), Quaternion.identity)
          .GetComponentInChildren<ProjectileDamageTrigger>().Set (Mathf.Max (1, GetDamage() * explosionDamageShare), stat.knockback * explosionKnockbackShare);
      }
      base.DestroyProjectile();
    }
  }

  protected override void OnBorderCollision (GameObject border) { base.DestroyProjectile(); }
  protected override void OnEnemyCollision (EnemyBase enemy) {
    if (GenerateCrit()) {
      DamageEnemy (enemy, Mathf.Max (1, GetDamage() * stat.critDamage * projectileDamageShare), critColor);
    } else {
      DamageEnemy (enemy, Mathf.Max (1, GetDamage() * projectileDamageShare), dmgColor);
    }

    ApplyKnockback (enemy);
    DestroyProjectile();
  }
  protected override void OnOrbitalCollision (Orbital orbital) { DestroyProjectile(); }
}

/*
 * Bouncing grenade thrown toward the cursor. OnEnable sets a fuse proportional to the cursor
 * distance and a constant deceleration, so the grenade covers that distance as the fuse runs out.
 * FixedUpdate moves it, slows it and spins only the sprite child. It explodes at its current
 * position when the fuse ends, an enemy is hit or an orbital is touched. Borders still bounce it
 * through the inherited handler.
 */
using UnityEngine;
using System.Collections;

public class GrenadeProjectile : BouncyProjectile {
  [SerializeField]
  private float projectileDamageShare = 0.5f;
  [SerializeField]
  private float explosionDamageShare = 0.5f;
  [SerializeField]
  private float projectileKnockbackShare = 0.5f;
  [SerializeField]
  private float explosionKnockbackShare = 0.5f;


  [SerializeField]
  private float fuseTime = 3;

  [SerializeField]
  private GameObject explosionPrefab;
  private ObjectPool explosionPool;
  [SerializeField]
  private GameObject critExplosionPrefab;
  private ObjectPool critExplosionPool;

  private float velocity;
  private float deceleration;
  private float time;

  [SerializeField]
  private Transform spriteTransform;

  private void Awake() {
    explosionPool = WorldPool.Instantiate (explosionPrefab);
    critExplosionPool = WorldPool.Instantiate (critExplosionPrefab);
  }

  private IEnumerator TimedDestroy (float t) {
    yield return new WaitForSeconds (t);
    DestroyProjectile();
  }

  /// <summary>
  /// Only stores the direction and leaves rotation alone, so the body stays upright and only the
  /// sprite spins.
  /// </summary>
  public override void SetDirection (Vector3 direction) { this.direction = direction; }
  public override void SetDirection (Vector3 direction, float angle) { this.direction = direction; }

  /// <summary>
  /// Static and shared by every grenade, but only read inside OnEnable right after being written.
  /// </summary>
  private static Vector2 dir = Vector2.zero;
  private static float dist = 0;

  protected override void OnEnable () {
    base.OnEnable ();
    transform.rotation = Quaternion.identity;
    dir = Cursor.position - transform.position;
    dist = dir.magnitude;
    time = fuseTime;
    // The fuse scales with distance: fuseTime 3 and a cursor 8 units away give 1.5 s, and beyond
    // 16 units the fuse exceeds fuseTime.
    time *= dist / 16;
    velocity = shotSpeed;
    // From d = v t + a t²/2: with dist 8, speed 10 and time 1.5, deceleration is about -6.2.
    // A throw onto its own spawn point has no fuse and keeps its speed.
    deceleration = time > 0 ? (2 * (dist - (velocity*time))) / (time * time) : 0;
    StartCoroutine (TimedDestroy (time));
  }

  protected override void FixedUpdate () {
    rigid.MovePosition (rigid.position + (direction * (Time.fixedDeltaTime * velocity)));
    // Speed at fuse end works out to 2·dist/time − shotSpeed, e.g. 16/1.5 − 10 ≈ 0.67; a higher
    // shotSpeed makes it negative, and the grenade then moves back along its direction.
    velocity += deceleration*Time.fixedDeltaTime;
    spriteTransform.localRotation *= Quaternion.Euler(0, 0, velocity * 0.5f * rotationRate * Time.fixedDeltaTime);
  }

  protected override void ApplyKnockback (EnemyBase enemy) {
    if (stat.knockback > 0 && transform.position.x < enemy.transform.position.x) {
      enemy.OnProjectileKnockback ((Vector3.right * stat.knockback) * projectileKnockbackShare);
    }
  }

  public override void DestroyProjectile() {
    // No explosion spawns once destroyed is true, so the fuse and a collision calling this in turn
    // produce at most one blast.
    if (!destroyed) {
      if (GenerateCrit()) {
        critExplosionPool.Instantiate (rigid.position, Quaternion.identity)
          .GetComponentInChildren<ProjectileDamageTrigger>().Set (Mathf.Max (1, GetDamage() * stat.critDamage * explosionDamageShare), stat.knockback * explosionKnockbackShare);
      } else {
        explosionPool.Instantiate (rigid.position, Quaternion.identity)
          .GetComponentInChildren<ProjectileDamageTrigger>().Set (Mathf.Max (1, GetDamage() * explosionDamageShare), stat.knockback * explosionKnockbackShare);
      }
      base.DestroyProjectile();
    }
  }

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

/*
 * Cursor-steered projectile. While the mouse button is held it turns toward the cursor and moves
 * faster the farther away the cursor is. On release, a coroutine shrinks its direction vector
 * every 0.25 s so that it coasts to a stop. Its DestroyProjectile does nothing.
 */
using UnityEngine;
using System.Collections;

public class FloatingProjectile : Projectile {
  [SerializeField]
  private float turnRate = 10;
  [SerializeField]
  private float fireRateShotSpeedFactor = 0.5f;

  private Coroutine deceleration;

  private IEnumerator Decelerate (float tick) {
    while (direction.sqrMagnitude > 0) {
      direction *= 0.75f;
      yield return new WaitForSeconds (tick);
    }
  }

  protected override void FixedUpdate () {
    if (Input.GetMouseButton (0)) {
      if (deceleration != null) {
        StopCoroutine (deceleration);
        deceleration = null;
      }
      Vector2 targetDirection = Cursor.position - transform.position;
      float dist = targetDirection.magnitude;
      targetDirection.Normalize ();
      direction += targetDirection * turnRate * Time.deltaTime;
      // Normalizing restores full length after any deceleration, so pressing the button again
      // resumes at full speed.
      direction.Normalize ();

      // Speed is shotSpeed plus a share of fire rate, scaled by cursor distance: shotSpeed 5,
      // firerate 2 and factor 0.5 give 6, so with the cursor 2 units away it moves at 12 units per
      // second.
      rigid.MovePosition (rigid.position + (direction * (Time.deltaTime * dist * (shotSpeed + (stat.firerate * fireRateShotSpeedFactor)))));
      rigid.rotation = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
    } else {
      if (deceleration == null) deceleration = StartCoroutine (Decelerate (0.25f));
      rigid.MovePosition (rigid.position + (direction * (Time.deltaTime *  (shotSpeed + (stat.firerate * fireRateShotSpeedFactor)))));
    }
  }

  public override void DestroyProjectile() {}
}

/*
 * Projectile that flies at a constant shotSpeed. While the mouse button is held, it bends its
 * heading toward the cursor each frame by homingRate. FixedUpdate moves it and turns it to face
 * that heading.
 */
using UnityEngine;

public class HomingProjectile : Projectile {
  [SerializeField]
  private float homingRate = 1;

  private void Update () {
    if (Input.GetMouseButton (0)) {
      Vector2 targetDirection = Cursor.position - transform.position;
      targetDirection.Normalize ();
      direction += targetDirection * homingRate * Time.deltaTime;
      direction.Normalize ();
    }
  }

  protected override void FixedUpdate () {
    rigid.MovePosition (rigid.position + (direction * (Time.fixedDeltaTime * shotSpeed)));
    rigid.MoveRotation (Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg);
  }
}

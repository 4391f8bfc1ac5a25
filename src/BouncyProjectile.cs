/*
 * Projectile that reflects off borders, with each bounce raising the chance that the next border
 * hit is not reflected.
 */
using UnityEngine;

public class BouncyProjectile : Projectile {
  [SerializeField]
  protected float cumulativeDestructionChance = 0.25f;
  protected float destructionChance;
  protected override void OnEnable () {
    base.OnEnable ();
    destructionChance = 0;
  }

  protected override void OnBorderCollision (GameObject border) {
    // With the default 0.25 step the chance reaches 1 after four bounces, and Random.Range's
    // result of at most 1 can then never exceed it; a failed roll leaves the heading unchanged.
    if (Random.Range(0, 1f) > destructionChance) {
      // A border at x 0 is treated as a horizontal wall, so only the vertical component flips; any
      // other border flips the horizontal one.
      if (border.transform.position.x == 0) SetDirection (Vector3.Scale (direction, new Vector3 (1, -1, 1)));
      else SetDirection (Vector3.Scale (direction, new Vector3 (-1, 1, 1)));
      destructionChance += cumulativeDestructionChance;
    }
  }
}

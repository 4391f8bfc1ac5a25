/*
 * After every shot, steps the animator's ActionIndex through 0, 1, 2 and back to 0.
 */
using UnityEngine;

public class ArthurController : WeaponConditionController {
  protected override void Shoot () {
    base.Shoot ();
    anim.SetInteger ("ActionIndex", anim.GetInteger("ActionIndex") + 1 > 2 ? 0 : anim.GetInteger("ActionIndex") + 1);
  }
}

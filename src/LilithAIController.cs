/*
 * Hero controller that triggers its attack whenever firing is allowed, without picking a target,
 * and on Shoot hits every Enemy-tagged object on layer 10 at once.
 */
using UnityEngine;

public class LilithAIController : AIController {
  protected override void BeginShoot () {
    OnBeginShoot ();  
  }

  protected override void OnShoot (GameObject target) {
    shooter.Fire (target);
    if (audioSource) audioSource.Play();
  }

  protected override void Shoot () {
    foreach(GameObject e in GameObject.FindGameObjectsWithTag("Enemy")) {
      if (e.layer == 10) {
        OnShoot (e);
      }
    }
  }
}

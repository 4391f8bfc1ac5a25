/*
 * Player firing loop. Load loads the shooter's own stats and starts a coroutine that checks each
 * frame for the Game state, a held mouse button, a cursor right of minX and an accepted attack
 * animation. It then fires at the cursor and adds the returned count to shotsFired. The subclass
 * fires at most once per instance, because fired is never cleared.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {
  [SerializeField]
  protected Shooter shooter;
  protected PlayerAnim playerAnim;
  [SerializeField]
  private PlayerAnim.AnimType animType;

  [SerializeField]
  protected AudioSourceComponent audioSource;

  public void SetPlayerAnim (PlayerAnim playerAnim) {
    this.playerAnim = playerAnim;
    playerAnim.SetType(animType);
  }

  [SerializeField]
  protected float minX = -7.5f;

  public virtual void Load () {
    if (shooter) shooter.Load ();
    // The cooldown is read once here, so later changes to the shooter's fire rate do not reach the
    // loop.
    StartCoroutine (RunController(shooter.GetFiringCooldown()));
  }

  protected virtual IEnumerator RunController (float cooldown) {
    while(true) {
      // SetPlayerAnim must have been called first; through short-circuiting, playerAnim is only
      // touched once the earlier checks pass.
      if (GameStateHandler.IsState (GameStateHandler.State.Game)
        && Input.GetMouseButton(0)
        && Cursor.position.x > minX
        && playerAnim.SetAttackTrigger (Cursor.position, cooldown)) {

        GameplayStatistics.shotsFired += shooter.Fire (Cursor.position);
        if (audioSource) audioSource.Play();
        yield return new WaitForSeconds (cooldown);
      } else yield return null;
    }
  }
}
public class SingleProjPlayerController : PlayerController {
  private bool fired;
  protected override IEnumerator RunController (float cooldown) {
    while(true) {
      if (GameStateHandler.IsState (GameStateHandler.State.Game)
        && Input.GetMouseButton(0)
        && Cursor.position.x > minX
        && playerAnim.SetAttackTrigger (Cursor.position, cooldown)
        && !fired) {

        GameplayStatistics.shotsFired += shooter.Fire (Cursor.position);
        fired = true;
      }
      yield return null;
    }
  }
}

/*
 * Hero controller that switches between normal shots and timed frenzies. Every frenzyCount-th
 * normal OnBeginShoot starts a coroutine that keeps frenzy on for frenzyDuration seconds. While
 * frenzy is on, CanFire uses the frenzy shooter's cooldown, BeginShoot skips the target lookup and
 * the "Frenzy" trigger is set. FrenzyShoot fires the frenzy shooter at a random point inside the
 * configured rectangle.
 */
using UnityEngine;
using System.Collections;

public class CherryController : AIController {
  [SerializeField]
  protected Shooter frenzyShooter;

  [SerializeField]
  private int frenzyCount = 5;
  private int frenzyCounter = 1;
  [SerializeField]
  private float frenzyDuration = 2;
  private bool frenzy;

  [SerializeField]
  private Vector2 frenzyRandomPosMin;
  [SerializeField]
  private Vector2 frenzyRandomPosMax;

  private Vector3 randomPos = Vector3.zero;

  public override void Load (float playerDamage, int level) {
    base.Load (playerDamage, level);
    if (frenzyShooter) {
      frenzyShooter.Load (playerDamage, heroContent, level);
      // Overrides the loaded fire rate, so frenzy shots keep a fixed pace whatever the hero stats
      // say.
      frenzyShooter.GetStats().firerate = 7;
    }

    frenzyDuration = heroContent.GetStat("frenzy_duration", level);
  }

  private IEnumerator StartFrenzy () {
    frenzy = true;
    yield return new WaitForSeconds (frenzyDuration);
    frenzy = false;
  }

  protected override bool CanFire () {
    if (frenzy) return fireRateTimer > frenzyShooter.GetFiringCooldown ();
    else return fireRateTimer > shooter.GetFiringCooldown ();
  }

  protected override void OnBeginShoot () {
    if (frenzy) {
      anim.SetTrigger ("Frenzy");
      // Implemented in frenzy animation event call
    } else {
      anim.SetTrigger ("Action");
      // The counter starts at 1, so with a count of 5 the fifth normal shot starts the frenzy.
      if (frenzyCounter % frenzyCount == 0) {
        // Stops any earlier frenzy timer so it cannot switch the new frenzy off early.
        StopAllCoroutines ();
        StartCoroutine (StartFrenzy ());
      }
      frenzyCounter ++;
    }
    fireRateTimer = 0;
  }

  protected override void BeginShoot () {
    if (frenzy) OnBeginShoot ();
    else base.BeginShoot ();
  }

  protected void FrenzyShoot () {
    randomPos.Set (Random.Range (frenzyRandomPosMin.x, frenzyRandomPosMax.x), Random.Range (frenzyRandomPosMin.y, frenzyRandomPosMax.y), 0);
    frenzyShooter.Fire (randomPos);
  }
}

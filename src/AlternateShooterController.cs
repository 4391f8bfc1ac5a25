/*
 * Hero controller that sends every alternateCount-th shot through a second shooter and all other
 * shots through the main one; Load prepares both shooters and reads the count from the hero's
 * stats.
 */
using UnityEngine;

public class AlternateShooterController : AIController {
  [SerializeField]
  protected Shooter alternateShooter;

  [SerializeField]
  private int alternateCount = 2;
  private int alternateCounter = 1;

  public override void Load (float playerDamage, int level) {
    base.Load (playerDamage, level);
    if (alternateShooter) alternateShooter.Load (playerDamage, heroContent, level);
    // Adding 0.5 before the int cast rounds a non-negative stat to the nearest whole number, e.g.
    // 2.6 becomes 3.
    alternateCount = (int) (heroContent.GetStat("alternate_proj", level) + 0.5f);
  }

  protected override void OnShoot (GameObject target) {
    // The counter starts at 1, so with a count of 2 shots go main, alternate, main, alternate.
    if (alternateCounter % alternateCount == 0) alternateShooter.Fire (target.GetComponent<BoxCollider2D> ().bounds.center);
    else shooter.Fire (target.GetComponent<BoxCollider2D> ().bounds.center);
    alternateCounter ++;
    if (audioSource) audioSource.Play();
  }
}

/*
 * Hero controllers that fire through either the main shooter or a conditional shooter, depending
 * on one flag; the subclass sets that flag in Load to whether another given hero is equipped.
 */
using UnityEngine;

public class ConditionalShooterController : AIController {
  [SerializeField]
  protected Shooter conditionalShooter;
  [SerializeField]
  protected bool condition;

  public override void Load (float playerDamage, int level) {
    base.Load (playerDamage, level);
    if (conditionalShooter) conditionalShooter.Load (playerDamage, heroContent, level);
  }

  protected override void OnShoot (GameObject target) {
    if (condition) conditionalShooter.Fire (target.GetComponent<BoxCollider2D> ().bounds.center);
    else shooter.Fire (target.GetComponent<BoxCollider2D> ().bounds.center);
    if (audioSource) audioSource.Play();
  }
}
public class HeroConditionController : ConditionalShooterController {
  [SerializeField]
  private int heroID;

  public override void Load (float playerDamage, int level) {
    base.Load (playerDamage, level);
    // Set after base.Load, so both shooters are loaded whatever the outcome; until Load runs, the
    // serialized value stands.
    condition = GameData.hero.data.equippedHeroes.Contains (heroID);
  }
}

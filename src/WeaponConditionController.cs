using UnityEngine;

/// <summary>
/// A hero whose conditional shot is used while the player has the weapon with weaponID equipped.
/// </summary>
public class WeaponConditionController : ConditionalShooterController {
  [SerializeField] private int weaponID;

  public override void Load (float playerDamage, int level) {
    base.Load (playerDamage, level);
    condition = GameData.weapon.data.GetEquippedWeapon ().id == weaponID;
  }
}

using UnityEngine;

/// <summary>
/// The figure on the base. It holds the equipped weapon and plays its attacks, aimed at the target
/// and sped up to keep pace with the weapon's cooldown.
/// </summary>
public class PlayerAnim : MonoBehaviour {
  /// <summary>
  /// The weapon's animation family, set on each weapon's PlayerController.
  /// </summary>
  public enum AnimType {
    Gun,
    Bow,
    Staff,
    Launcher
  }

  [SerializeField] private Transform hand;
  [SerializeField] private float attackTime = 0.3f;

  private Animator anim;

  private void Awake () {
    anim = GetComponent<Animator> ();
  }

  public GameObject InitShooter (GameObject shooterPrefab) {
    GameObject shooter = Instantiate (shooterPrefab, hand, false);
    shooter.GetComponent<PlayerController> ().SetPlayerAnim (this);
    return shooter;
  }

  public void SetType (AnimType type) {
    anim.SetInteger ("Type", (int) type);
  }

  /// <summary>
  /// Starts an attack toward target; the shot leaves at once, so this always allows it.
  /// </summary>
  public bool SetAttackTrigger (Vector3 target, float cooldown) {
    anim.SetFloat ("Aim", Mathf.Atan2 (target.y - hand.position.y, target.x - hand.position.x) * Mathf.Rad2Deg);
    anim.SetFloat ("AttackSpeed", Mathf.Max (1f, attackTime / cooldown));
    anim.SetTrigger ("Attack");
    return true;
  }
}

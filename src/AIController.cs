/*
 * Drives an automatic hero. Each frame Update runs UpdateAI, which adds the frame time to
 * fireRateTimer and calls BeginShoot while any enemy exists and the timer exceeds the shooter's
 * cooldown. BeginShoot keeps the current target while it is active and otherwise takes the first
 * Enemy-tagged object. OnBeginShoot then sets the "Action" trigger and restarts the timer. Shoot
 * sends the shot through OnShoot, aimed at the target's BoxCollider2D centre. Subclasses override
 * these steps to change targeting, timing or which shooter fires.
 */
using UnityEngine;

public class AIController : MonoBehaviour {
  [SerializeField]
  private bool debugMode;

  [SerializeField]
  protected HeroContent heroContent;

  [SerializeField]
  protected Animator anim;
  [SerializeField]
  protected Shooter shooter;

  [SerializeField]
  protected AudioSourceComponent audioSource;

  protected float fireRateTimer;

  protected GameObject target;


  protected void Awake () {
    // Falls back to components on the same GameObject when none is assigned in the inspector.
    anim = anim ? anim : GetComponent<Animator>();
    shooter = shooter ? shooter : GetComponent<Shooter>();

    // Loads damage 1 at level 1 so a hero placed straight into a scene can fire without an outside
    // Load call.
    if (debugMode) Load (1, 1);
  }

  /// <summary>
  /// Returns whichever object carries the "Enemy" tag first, not the nearest one.
  /// </summary>
  private GameObject FindEnemy () {
    return GameObject.FindGameObjectWithTag ("Enemy");
  }

  private void Update () {
    UpdateAI ();
  }

  protected virtual bool CanFire () {
    return fireRateTimer > shooter.GetFiringCooldown ();
  }

  protected virtual void UpdateAI () {
    fireRateTimer += Time.deltaTime;
    if (EnemyBase.count > 0 && CanFire ()) BeginShoot ();
  }

  protected virtual void OnBeginShoot () {
    anim.SetTrigger ("Action");
    fireRateTimer = 0;
  }

  protected virtual void BeginShoot () {
    if (target && target.activeInHierarchy) OnBeginShoot ();
    else {
      target = FindEnemy ();
      if (target) OnBeginShoot ();
      else target = null;
    }
  }

  protected virtual void OnShoot (GameObject target) {
    shooter.Fire (target.GetComponent<BoxCollider2D> ().bounds.center);
    if (audioSource) audioSource.Play();
  }

  protected virtual void Shoot () {
    // The target is checked again because it may have been deactivated between BeginShoot and this
    // call.
    if (target && target.activeInHierarchy) {
      OnShoot (target);
    } else {
      GameObject newTarget = FindEnemy ();
      if (newTarget) {
        OnShoot (newTarget);
        target = newTarget;
      } else {
        // With no enemy left the shot still goes at the old target, if it was not destroyed.
        if (target) OnShoot (target);
        target = null;
      }
    }
  }

  public virtual void Load (float playerDamage, int level) {
    if (shooter) shooter.Load (playerDamage, heroContent, level);
  }
}

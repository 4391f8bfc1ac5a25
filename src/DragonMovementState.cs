/*
 * Boss movement that counts laps, one for each Base impact, and arms a breath attack on every
 * fireCooldown-th lap. Once armed, the dragon switches to channeling instead of moving as soon as
 * it is left of a firing x. That firing x is picked at random on each state entry.
 */
using UnityEngine;

public class DragonMovementState : BossMovementState
{
    [SerializeField] int fireCooldown = 2;
    [SerializeField] float minFiringPosition = 2f;
    [SerializeField] float maxFiringPosition = 3f;
    [SerializeField] DragonChannelingState channelingState;

    int laps;
    bool readyToFire;
    float firingPosition;

    public override void OnEnemyEnable()
    {
        base.OnEnemyEnable();
        laps = 1;
        // Laps start at 1. With fireCooldown 2 the dragon is not armed on enable, and the first
        // impact makes laps 2 and arms it; with fireCooldown 1 it is armed at once.
        readyToFire = (laps % fireCooldown == 0);
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        anim.SetBool("Move", true);
        firingPosition = Random.Range(minFiringPosition, maxFiringPosition);
    }

    protected override void OnBaseHit()
    {
        base.OnBaseHit();

        // Laps is raised before the modulus test, and only after base.OnBaseHit has already
        // changed state.
        if (++laps % fireCooldown == 0)
        {
            readyToFire = true;
        }
    }

    public override void UpdateState()
    {
        if (readyToFire && transform.position.x < firingPosition)
        {
            // The flag is cleared before the change, so coming back to movement does not fire
            // again until the next armed lap.
            readyToFire = false;
            enemy.ChangeState(channelingState);
        }
        else
        {
            base.UpdateState();
        }
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        anim.SetBool("Move", false);
    }
}

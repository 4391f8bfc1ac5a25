/*
 * Summon sequence driven by animation events. Entry picks how many summons to make. Each
 * OnGatekeeperSummon spawns summonID into a wave from summonPattern, with its battlecry and a
 * camera shake. Each animation end either triggers the animation again or, once the count is
 * reached, goes to idle with the charge next.
 */
using UnityEngine;

public class GatekeeperSummonState : EnemyState
{
    [SerializeField] int minSummons = 1;
    [SerializeField] int maxSummons = 3;
    [SerializeField] EnemyPool.ID summonID = EnemyPool.ID.Gargoyle;
    [SerializeField] EnemyIdleState nextState;
    [SerializeField] GatekeeperChargeState chargeState;

    int summons;
    int summonCount;
    [SerializeField] WavePool summonPattern;

    [SerializeField] CameraShakeParameters cameraShake;

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        anim.SetTrigger("Summon");

        summonCount = 0;
        // The int overload excludes its maximum, hence the +1: 1 and 3 give 1, 2 or 3 summons.
        summons = Random.Range(minSummons, maxSummons + 1);
    }

    public void OnGatekeeperSummon()
    {
        EnemyPool.Instantiate(
            summonPattern.GetWave(),
            summonID
        );

        EnemyPool.PlayBattlecry(summonID);

        CameraShaker.Shake(cameraShake);
    }

    public void OnGatekeeperSummonAnimEnd()
    {
        summonCount++;
        if(summonCount >= summons)
        {
            nextState.nextState = chargeState;
            enemy.ChangeState(nextState);
        }
        else
        {
            anim.SetTrigger("Summon");
        }
    }
}

/*
 * While moving, the enemy summons a random type from its list into summonWave every summonRate
 * seconds and plays that type's battlecry. The loop starts on state entry and is stopped on exit,
 * together with every other coroutine on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AncientMoveState : EnemyRangedMovementState
{
    [SerializeField] EnemyPool.ID[] summonedEnemy;
    [SerializeField] StageWave summonWave;
    [SerializeField] float summonRate = 1.5f;

    IEnumerator SummonLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(summonRate);
            // The int overload of Random.Range excludes its upper bound, so each entry of the
            // array is equally likely.
            EnemyPool.ID selectedEnemy = summonedEnemy[Random.Range(0, summonedEnemy.Length)];
            EnemyPool.Instantiate(summonWave, selectedEnemy);
            EnemyPool.PlayBattlecry(selectedEnemy);
        }
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        anim.SetBool("Move", true);
        StartCoroutine(SummonLoop());
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        anim.SetBool("Move", false);
        StopAllCoroutines();
    }
}

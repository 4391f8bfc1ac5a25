using System.Collections;
using UnityEngine;

public class GaleKnockbackTrigger : TravellingKnockbackTrigger
{
    [SerializeField] private float topY = 3.5f;
    [SerializeField] private float delayScale = 0.1f;

    protected override void OnEnable()
    {
        base.OnEnable();
        StopAllCoroutines();
    }

    protected override void OnHitEnemyResponse(EnemyBase enemy)
    {
        // Enemies lower than topY get hit later, as if the gust travels upward; with topY 3.5,
        // y = 1.5 and a scale of 0.1 waits 0.2 s.
        StartCoroutine(DelayedHit(enemy, Mathf.Max(0f, (topY - enemy.transform.position.y) * delayScale)));
    }

    private IEnumerator DelayedHit(EnemyBase enemy, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Enemies that die during the delay are skipped.
        if (!enemy.IsDead())
        {
            base.OnHitEnemyResponse(enemy);
        }
    }
}

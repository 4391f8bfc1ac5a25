/*
 * Pulses a timed trigger: the collider is on for tickLifetime, then off for tickRate, and the
 * spell's damage is split across the pulses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiTickSpellTrigger : TimedSpellTrigger
{
    [SerializeField] protected float tickRate = 0.25f;
    [SerializeField] protected float tickLifetime = 0.02f;
    [SerializeField] private Collider2D col;

    private IEnumerator DoTick()
    {
        while (true)
        {
            col.enabled = true;
            yield return new WaitForSeconds(tickLifetime);
            col.enabled = false;
            yield return new WaitForSeconds(tickRate);
        }
    }

    protected override void OnEnable()
    {
        // base.OnEnable stops all coroutines, so the pulse loop must start after it.
        base.OnEnable();
        tickLifetime = tickLifetime > tickRate ? tickRate : tickLifetime;
        StartCoroutine(DoTick());
    }

    public override void SetStats(SpellStatsheet stats)
    {
        base.SetStats(stats);
        lifeTime = stats.GetStat("duration");
        // A duration of 2 with tickRate 0.25 gives 8 pulses, so 40 damage becomes 5 per pulse.
        damage = Mathf.Max(1, damage / (int)(lifeTime / tickRate)); //Might have rounding error
    }
}

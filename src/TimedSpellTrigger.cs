/*
 * Disables the trigger lifeTime seconds after each enable; stopping old coroutines first keeps an
 * earlier activation's timer from cutting a new one short.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimedSpellTrigger : SpellTrigger
{
    [SerializeField] protected float lifeTime = 0.02f;

    private IEnumerator DoLifetime()
    {
        yield return new WaitForSeconds(lifeTime);
        enabled = false;
    }

    protected virtual void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(DoLifetime());
    }
}

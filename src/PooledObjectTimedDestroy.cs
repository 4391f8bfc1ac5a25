/*
 * Returns the object to its pool a set time after each enable, or after TimedDestroy is called. A
 * new call restarts the countdown, and the wait uses scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PooledObjectTimedDestroy : MonoBehaviour
{
    [SerializeField] private bool onEnable = true;
    [SerializeField] private float timeBeforeDespawn = 1f;

    PooledObject pool;

    private void Start()
    {
        // Start runs after the first OnEnable, but the countdown only reads pool after its wait.
        pool = GetComponent<PooledObject>();
    }

    public void TimedDestroy(float timeBeforeDespawn)
    {
        StopAllCoroutines();
        StartCoroutine(TimedDespawn(timeBeforeDespawn));
    }

    private void OnEnable()
    {
        if (onEnable) TimedDestroy(timeBeforeDespawn);
    }

    private IEnumerator TimedDespawn(float timeBeforeDespawn)
    {
        yield return new WaitForSeconds(timeBeforeDespawn);
        pool.Destroy();
    }
}

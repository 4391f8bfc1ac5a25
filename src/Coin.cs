/*
 * Gives a spawned pickup a timed life. Enabling it starts a countdown that collects it
 * automatically. Pickup shows floating text, credits the resource through GoldManager, then
 * returns the object to its pool or destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Coin : MonoBehaviour
{
    PooledObject pool;

    [SerializeField]
    int value = 1;
    [SerializeField]
    float lifetime = 5, textOffset = 0.5f;
    [SerializeField]
    Resource resource;

    void Start()
    {
        pool = GetComponent<PooledObject>();
    }

    void OnEnable()
    {
        StartCoroutine(DoLifetime());
    }

    IEnumerator DoLifetime()
    {
        yield return new WaitForSeconds(lifetime);
        Pickup();
    }

    public void SetValue(int value)
    {
        this.value = value;
    }

    public void Pickup()
    {
        switch (resource)
        {
            case Resource.GOLD: WorldCanvas.AddGoldText(transform.position + Vector3.up * textOffset, value); break;
            case Resource.CRATE: WorldCanvas.AddCrateText(transform.position + Vector3.up * textOffset, value); break;
        }

        GoldManager.Pickup(resource, value);
        // Stops the lifetime countdown so that a coin collected by hand is not collected a second
        // time when the timer runs out.
        StopAllCoroutines();

        if (pool != null)
            pool.Destroy();
        else
            Destroy(gameObject);
    }
}

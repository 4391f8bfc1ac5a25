/*
 * Adds its own color manager on Awake, and flashes the immune effect color whenever a projectile
 * hits.
 */
using UnityEngine;

public class Orbital : MonoBehaviour
{
    StatusEffectColorManager colorManager;

    void Awake()
    {
        colorManager = gameObject.AddComponent<StatusEffectColorManager>();
    }

    public void OnProjectileHit()
    {
        colorManager.OnHitEffect(StatusEffectColor.onImmune);
    }
}

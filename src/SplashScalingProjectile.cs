/*
 * Splash projectile whose damage grows with time alive. Each enable restarts a coroutine that
 * raises scale from 0 to 1 at scaleRate per second and then invokes onScaleEnd.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class SplashScalingProjectile : SplashProjectile
{
    [SerializeField]
    private float scaleRate = 0.25f;
    [SerializeField]
    private float fromDamage = 1.0f;
    [SerializeField]
    private float toDamage = 2.0f;
    private float scale;
    [SerializeField]
    private UnityEvent onScaleEnd;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Stops any ramp left running from an earlier use, so that only one ramp runs at a time.
        StopAllCoroutines();
        StartCoroutine(DoScale());
    }

    private IEnumerator DoScale()
    {
        scale = 0.0f;
        while (scale < 1.0f)
        {
            // With scaleRate 0.25, the ramp takes four seconds.
            scale += scaleRate * Time.deltaTime;
            yield return null;
        }
        scale = 1.0f;
        if (onScaleEnd != null)
        {
            onScaleEnd.Invoke();
        }
    }

    public override float GetDamage()
    {
        // SmoothStep eases the multiplier. For example, at scale 0.5 a range of 1 to 2 gives 1.5
        // times the base damage.
        return base.GetDamage() * Mathf.Lerp(fromDamage, toDamage, Mathf.SmoothStep(0.0f, 1.0f, scale));
    }
}

/*
 * Spins the object oscillations full turns over the lerp time. It ignores the timer and rotates by
 * a fixed rate per scaled frame, resetting to identity at begin and end.
 */
using UnityEngine;

public class RotationLerp : LerpComponent
{
    [SerializeField] private float oscillations = 1f;
    private float rate;

    public override void SetLerpBegin(float speed)
    {
        transform.rotation = Quaternion.identity;
        // Degrees per second, e.g. 1 oscillation over time 2 at speed 1 gives 180; a negative
        // speed spins the other way.
        rate = oscillations * 360 / time * speed;
    }

    public override void SetLerp(float timer)
    {
        transform.rotation *= Quaternion.Euler(Vector3.forward * rate * Time.deltaTime);
    }

    public override void SetLerpEnd(float speed)
    {
        transform.rotation = Quaternion.identity;
    }
}

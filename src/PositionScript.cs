/*
 * Moves the transform between start and end under the LerpComponent timer. Begin snaps to start
 * (or to end when running backward), each step interpolates by timer / time, optionally eased with
 * SmoothStep, and end snaps to the opposite point.
 */
using UnityEngine;

public class PositionScript : LerpComponent
{
    [SerializeField] private bool smoothStep = true;
    [SerializeField] private Vector3 start;
    [SerializeField] private Vector3 end;

    public void SetStartPosition(Vector3 start)
    {
        this.start = start;
    }

    public void SetEndPosition(Vector3 end)
    {
        this.end = end;
    }

    protected virtual void SetPosition(Vector3 position)
    {
        transform.position = position;
    }

    public override void SetLerpBegin(float speed)
    {
        SetPosition(speed > 0 ? start : end);
    }

    public override void SetLerp(float timer)
    {
        if(smoothStep)
        {
            // An overshot timer is harmless here: SmoothStep and Vector3.Lerp both clamp to 0–1,
            // so the position stays between start and end.
            SetPosition(Vector3.Lerp(start, end, Mathf.SmoothStep(0, 1, timer / time)));
        }
        else
        {
            SetPosition(Vector3.Lerp(start, end, timer / time));
        }
    }

    public override void SetLerpEnd(float speed)
    {
        SetPosition(speed > 0 ? end : start);
    }
}

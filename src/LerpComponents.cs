/*
 * Animates values over time with a coroutine. LerpComponent runs SetLerpBegin, an optional
 * real-time delay, then SetLerp once per frame with a timer moving toward time (or back toward
 * zero when speed is negative), then SetLerpEnd. BaseLerpList forwards the same hooks to child
 * lerps and starts each active child's own coroutine with the combined speed. A new OnLerp call
 * stops any running coroutine first, so at most one DoLerp runs per component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class LerpComponent : MonoBehaviour
{
    /// <summary>
    /// When set, the lerp starts on its own every time the object is enabled.
    /// </summary>
    [SerializeField] private bool onEnable = true;
    /// <summary>
    /// Chooses scaled deltaTime (stops when paused) over unscaled deltaTime for advancing the
    /// timer; the start delay is real time either way.
    /// </summary>
    [SerializeField] protected bool timeScale;
    [SerializeField] protected float delay;
    [SerializeField] protected float speed = 1f;
    /// <summary>
    /// Duration in timer units; the timer runs from 0 to time forward, or from time down to 0
    /// backward.
    /// </summary>
    [SerializeField] protected float time;

    public abstract void SetLerpBegin(float speed = 1f);
    public abstract void SetLerp(float timer);
    public abstract void SetLerpEnd(float speed = 1f);

    public void SetTime(float time)
    {
        this.time = time;
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

    public void SetDirection(bool forward)
    {
        // Keeps the magnitude and only flips the sign, e.g. speed 2 with forward false becomes -2,
        // which makes DoLerp run backward.
        speed = forward ? Mathf.Abs(speed) : -Mathf.Abs(speed);
    }

    private void OnEnable()
    {
        if (onEnable) OnLerp();
    }

    public void OnLerp()
    {
        OnLerp(null, 1f);
    }

    /// <summary>
    /// The argument multiplies the serialized speed, so speed 2 with an argument of -1 runs
    /// backward at 2.
    /// </summary>
    public virtual void OnLerp(UnityEngine.Events.UnityAction onEnd=null, float speed = 1f)
    {
        StopAllCoroutines();
        StartCoroutine(DoLerp(onEnd, this.speed * speed));
    }

    public virtual void StopLerp()
    {
        StopAllCoroutines();
    }

    protected virtual IEnumerator DoLerp(UnityEngine.Events.UnityAction onEnd, float speed)
    {
        SetLerpBegin(speed);
        if (delay > 0)
        {
            yield return new WaitForSecondsRealtime(delay);
        }
        // Example: time 1, speed -2 starts the timer at 1 and subtracts 2 × deltaTime each frame
        // until it is at or below 0, about half a second.
        float timer = speed > 0 ? 0f : time;
        while (speed > 0 ? timer < time : timer > 0)
        {
            if (timeScale)
            {
                // The last step can overshoot past time or below 0; SetLerp receives that overshot
                // value, and SetLerpEnd then sets the exact end state.
                SetLerp(timer += Time.deltaTime * speed);
            }
            else
            {
                SetLerp(timer += Time.unscaledDeltaTime * speed);
            }
            yield return null;
        }
        // onEnd runs before SetLerpEnd, so the callback sees the last step's state rather than the
        // final one.
        if (onEnd != null) onEnd();
        SetLerpEnd(speed);
    }
}

public class BaseLerpList<T> : LerpComponent where T : LerpComponent
{
    [SerializeField] protected List<T> lerpList = new List<T>();

    public override void StopLerp()
    {
        foreach (T lerp in lerpList)
        {
            lerp.StopLerp();
        }
    }

    protected override IEnumerator DoLerp(UnityEngine.Events.UnityAction onEnd, float speed)
    {
        if (delay > 0)
        {
            // Children are put in their begin state only when there is a delay, so they don't show
            // their previous state while waiting; without a delay, each child's own DoLerp does
            // this.
            SetLerpBegin(speed);
            yield return new WaitForSecondsRealtime(delay);
        }
        foreach (T lerp in lerpList)
        {
            if(lerp.gameObject.activeInHierarchy)
                lerp.OnLerp(null, speed);
        }
        if (onEnd != null) {
            // Waits the list's own time scaled by speed before onEnd, e.g. time 2 at speed 0.5
            // waits 4 seconds; this does not track the children's actual finish.
            if(timeScale) yield return new WaitForSeconds(time / Mathf.Abs(speed));
            else yield return new WaitForSecondsRealtime(time / Mathf.Abs(speed));
            onEnd();
        }
    }

    public override void SetLerpBegin(float speed)
    { 
        foreach (T lerp in lerpList)
        {
            lerp.SetLerpBegin(speed);
        }
    }

    public override void SetLerp(float timer)
    {
        foreach (T lerp in lerpList)
        {
            lerp.SetLerp(timer);
        }
    }

    public override void SetLerpEnd(float speed)
    {
        foreach(T lerp in lerpList)
        {
            lerp.SetLerpEnd(speed);
        }
    }
}

public class LerpList : BaseLerpList<LerpComponent> { }
public class PositionLerpList : BaseLerpList<PositionScript> { }

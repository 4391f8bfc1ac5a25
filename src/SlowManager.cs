using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the slows on one enemy. The strongest active slow sets its speed; the same strength
/// applied again refreshes its time instead of stacking.
/// </summary>
public class SlowManager : MonoBehaviour
{
    private EnemyBase enemy;
    private List<SlowEffect> slows = new List<SlowEffect>();
    private float speed = 1f;

    private void Awake()
    {
        enemy = GetComponent<EnemyBase>();
    }

    /// <summary>
    /// The effect is copied, as its owner reuses it for every hit.
    /// </summary>
    public void OnSlow(SlowEffect slow)
    {
        if (enemy.IsDead()) return;

        bool refreshed = false;
        foreach (SlowEffect active in slows)
        {
            if (active.percent == slow.percent)
            {
                active.duration = Mathf.Max(active.duration, slow.duration);
                refreshed = true;
            }
        }
        if (!refreshed)
        {
            SlowEffect copy = new SlowEffect();
            copy.percent = slow.percent;
            copy.duration = slow.duration;
            slows.Add(copy);
        }

        if (slow.percent >= 1f)
        {
            enemy.OnFrozenEffect(slow.duration);
        }
        else
        {
            enemy.OnSlowEffect(slow.duration);
        }
        UpdateSpeed();
    }

    public bool IsFrozen()
    {
        foreach (SlowEffect slow in slows)
        {
            if (slow.percent >= 1f) return true;
        }
        return false;
    }

    /// <summary>
    /// A dead enemy keeps the stop its death set.
    /// </summary>
    private void Update()
    {
        if (slows.Count == 0 || enemy.IsDead()) return;

        for (int i = slows.Count - 1; i >= 0; i--)
        {
            slows[i].duration -= Time.deltaTime;
            if (slows[i].duration <= 0f) slows.RemoveAt(i);
        }
        UpdateSpeed();
    }

    private void UpdateSpeed()
    {
        float percent = 0f;
        foreach (SlowEffect slow in slows)
        {
            percent = Mathf.Max(percent, slow.percent);
        }

        if (Mathf.Clamp01(1f - percent) != speed)
        {
            speed = Mathf.Clamp01(1f - percent);
            enemy.SetMovementSpeed(speed);
        }
    }

    /// <summary>
    /// A pooled enemy comes back unslowed.
    /// </summary>
    private void OnDisable()
    {
        slows.Clear();
        if (speed != 1f)
        {
            speed = 1f;
            enemy.SetMovementSpeed(speed);
        }
    }
}

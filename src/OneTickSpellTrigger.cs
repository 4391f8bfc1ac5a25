/*
 * Lets a trigger hit for one frame: the first hit sets a flag, and the next Update disables the
 * component.
 */
using UnityEngine;

public class OneTickSpellTrigger : TimedSpellTrigger
{
    protected bool triggered;

    protected override void OnHitEnemy(EnemyBase enemy)
    {
        triggered = true;
    }

    protected override void OnEnable()
    {
        triggered = false;
        base.OnEnable();
    }

    protected virtual void Update()
    {
        if(triggered)
        {
            enabled = false;
        }
    }
}

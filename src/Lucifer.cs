/*
 * A boss that turns on its orbitals object on each enable and starts their shrink-and-destroy
 * before the base death handling. Both steps are skipped when no orbitals object is set.
 */
using UnityEngine;

public class Lucifer : BossBase
{
    [SerializeField] GameObject orbitals;

    protected override void OnEnable()
    {
        base.OnEnable();

        if (orbitals)
        {
            orbitals.SetActive(true);
        }
    }

    protected override void OnDeath()
    {
        if (orbitals)
        {
            orbitals.GetComponent<ShrinkAndDestroy>().StartShrinkAndDestroy();
        }

        base.OnDeath();
    }
}

/*
 * Drives a revelation spell from animation events. The spell trigger starts off on enable.
 * OnBeginRevelation turns it on and, after the spell's duration stat, sets the animator's End
 * trigger; OnEndRevelation turns it off.
 */
using System.Collections;
using UnityEngine;

public class RevelationSpellAnim : AnimAutoDestroy
{
    [SerializeField] private Animator anim;
    [SerializeField] private SpellTriggerManager spellTriggerManager;
    [SerializeField] private MultiTickSlowTrigger spellTrigger;

    private void OnEnable()
    {
        spellTrigger.gameObject.SetActive(false);
    }

    private IEnumerator RunAnim(float duration)
    {
        yield return new WaitForSeconds(duration);
        anim.SetTrigger("End");
    }

    public void OnBeginRevelation()
    {
        spellTrigger.gameObject.SetActive(true);
        // Restarts the countdown so a repeated begin event does not fire End early from an older
        // timer.
        StopAllCoroutines();
        StartCoroutine(RunAnim(spellTriggerManager.GetStat("duration")));
    }

    public void OnEndRevelation()
    {
        spellTrigger.gameObject.SetActive(false);
    }
}

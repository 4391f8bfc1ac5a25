/*
 * Drives a timed area effect whose trigger object stays hidden until OnBeginGenesis. That call
 * shows the trigger, matches the animation speed to the spell's duration and calls the pool
 * component's TimedDestroy after the duration plus a leeway. OnEndGenesis hides the trigger again.
 */
using UnityEngine;
using UnityEngine.Events;

public class GenesisSpellAnim : MonoBehaviour
{
    [SerializeField] private float timedDestroyLeewayDuration = 0.5f;
    [SerializeField] private Animator anim;
    [SerializeField] private SpellTriggerManager spellTriggerManager;
    [SerializeField] private MultiTickSlowTrigger spellTrigger;
    [SerializeField] private PooledObjectTimedDestroy pool;

    private void OnEnable()
    {
        spellTrigger.gameObject.SetActive(false);
    }

    public void OnBeginGenesis()
    {
        spellTrigger.gameObject.SetActive(true);
        float duration = spellTriggerManager.GetStat("duration");
        // A duration of 4 gives 0.25, and a missing or zero duration falls back to 1.
        anim.SetFloat("1.0/Duration", duration > 0 ? 1 / duration : 1);
        if (pool)
        {
            pool.TimedDestroy(duration + timedDestroyLeewayDuration);
        }
    }

    public void OnEndGenesis()
    {
        spellTrigger.gameObject.SetActive(false);
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Base of the reveal and unlock animations: OnAnimBegin plays one, OnClose ends it. All waits are
/// realtime, since the game may be paused.
/// </summary>
public abstract class UnlockAnim : MonoBehaviour
{
    [SerializeField]
    protected bool onEnable;
    [SerializeField]
    private float delay = 0.5f;
    /// <summary>
    /// Optional tap-to-close button; it takes taps only once BeginAnim has run.
    /// </summary>
    [SerializeField]
    private Button closeButton;
    /// <summary>
    /// Runs before the begin delay: the overlay opens and the visuals reset here.
    /// </summary>
    [SerializeField]
    private UnityEvent onAnimBegin = new UnityEvent();
    [SerializeField]
    private UnityEvent onAnimEnd = new UnityEvent();

    protected virtual void OnEnable()
    {
        if (onEnable) OnAnimBegin(true);
    }

    public void OnAnimBegin(bool beginDelay)
    {
        StopAllCoroutines();
        StartCoroutine(RunAnim(beginDelay));
    }

    protected virtual IEnumerator RunAnim(bool beginDelay)
    {
        if (closeButton) closeButton.interactable = false;
        onAnimBegin.Invoke();
        if (beginDelay)
        {
            yield return new WaitForSecondsRealtime(delay);
        }
        BeginAnim();
        if (closeButton) closeButton.interactable = true;
    }

    protected abstract void BeginAnim();

    public virtual void OnClose()
    {
        onAnimEnd.Invoke();
    }
}

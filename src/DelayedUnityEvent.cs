/*
 * Fires an event a set number of real seconds after RunEvent. Calling again restarts the wait, so
 * repeated calls within the delay fire only once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class DelayedUnityEvent : MonoBehaviour
{
    [SerializeField] private UnityEvent unityEvent;
    [SerializeField] private float delay = 1f;

    private IEnumerator DoRunEvent()
    {
        yield return new WaitForSecondsRealtime(delay);
        unityEvent.Invoke();
    }

    public void RunEvent()
    {
        StopAllCoroutines();
        StartCoroutine(DoRunEvent());
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Shows and hides a popup or screen by its canvas, so the objects under it keep running while
/// hidden.
/// </summary>
public class CanvasEvents : MonoBehaviour
{
    [SerializeField]
    private Canvas canvas;
    /// <summary>
    /// Above 0, a one-shot flash: the canvas hides itself that many realtime seconds after Enable.
    /// </summary>
    [SerializeField]
    private float autoDisable;
    [SerializeField]
    private UnityEvent onEnable = new UnityEvent();
    [SerializeField]
    private UnityEvent onDisable = new UnityEvent();

    public void Enable()
    {
        canvas.enabled = true;
        onEnable.Invoke();
        if (autoDisable > 0)
        {
            StopAllCoroutines();
            StartCoroutine(DoAutoDisable());
        }
    }

    public void Disable()
    {
        canvas.enabled = false;
        onDisable.Invoke();
    }

    public bool IsEnabled()
    {
        return canvas.enabled;
    }

    private IEnumerator DoAutoDisable()
    {
        yield return new WaitForSecondsRealtime(autoDisable);
        Disable();
    }
}

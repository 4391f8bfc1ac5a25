/*
 * Repeats a hint animation: after an initial real-time delay, it replays a lerp at a fixed
 * interval until disabled.
 */
using System.Collections;
using UnityEngine;

public class DragGesture : MonoBehaviour
{
    [SerializeField] private float gestureInitialDelay = 1f;
    [SerializeField] private float gestureFrequency = 2f;
    [SerializeField] private LerpComponent lerp = null;

    private IEnumerator DoGesture()
    {
        yield return new WaitForSecondsRealtime(gestureInitialDelay);
        while (true)
        {
            lerp.OnLerp();
            yield return new WaitForSecondsRealtime(gestureFrequency);
        }
    }

    public void SetEnabled(bool enabled)
    {
        if (enabled)
        {
            EnableGesture();
        } else
        {
            DisableGesture();
        }
    }

    public void EnableGesture()
    {
        // Stopping first ensures only one gesture loop runs at a time.
        DisableGesture();
        StartCoroutine(DoGesture());
    }

    public void DisableGesture()
    {
        // Besides ending the loop, this halts any lerp in progress and sets the lerp's begin value
        // to 1.
        StopAllCoroutines();
        lerp.StopLerp();
        lerp.SetLerpBegin(1f);
    }
}

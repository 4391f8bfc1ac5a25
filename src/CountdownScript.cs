/*
 * Counts down whole seconds on a label in real time, pulsing a lerp at each number, then fires an
 * event. For example, 5 seconds shows 5 down to 1 and fires the event after 5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class CountdownScript : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI countdownText = null;
    [SerializeField] private LerpComponent countdownLerp = null;
    [SerializeField] private UnityEvent onCountdownEnd;
    [SerializeField] private int seconds = 5;

    private IEnumerator DoCountdown()
    {
        for (int i = seconds; i > 0; --i)
        {
            countdownText.text = i.ToString();
            countdownLerp.OnLerp();
            yield return new WaitForSecondsRealtime(1f);
        }
        onCountdownEnd.Invoke();
    }

    public void OnCountdown()
    {
        // Restarting cancels any countdown already in progress.
        StopAllCoroutines();
        StartCoroutine(DoCountdown());
    }
}

/*
 * Pulses a canvas group's alpha between 0 and 1 as a sine raised to exponent; at the sine's
 * midpoint with an exponent of 2, alpha is 0.25.
 */
using UnityEngine;

public class FlashingAlphaScript : MonoBehaviour
{
    [SerializeField] private CanvasGroup canvasGroup = null;
    [SerializeField] private float speed = 1f;
    [SerializeField] private float exponent = 1f;

    private void Update()
    {
        canvasGroup.alpha = Mathf.Pow(Mathf.Sin(speed * Time.timeSinceLevelLoad) * 0.5f + 0.5f, exponent);
    }
}

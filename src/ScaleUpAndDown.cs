/*
 * Pulses an object's scale between its starting x scale and targetedScale at scalingSpeed units
 * per second, changing all three axes equally.
 */
using UnityEngine;

public class ScaleUpAndDown : MonoBehaviour
{
    [SerializeField]
    private float targetedScale = 0.163f;
    [SerializeField]
    private float scalingSpeed = 1f;

    private float originalScale;
    private bool scalingUp = true;
    private int dir = 1;

    private void Start()
    {
        // Only x is sampled, so the bounds are checked on x while every axis changes.
        originalScale = transform.localScale.x;
    }

    private void Update()
    {
        if (scalingUp)
        {
            dir = 1;
            // The direction flips on the frame the bound is reached or passed, so the scale can
            // overshoot by up to one frame's step.
            if (transform.localScale.x >= targetedScale)
            {
                scalingUp = false;
                dir = -1;
            }
        }
        else
        {
            dir = -1;
            if (transform.localScale.x <= originalScale)
            {
                scalingUp = true;
                dir = 1;
            }
        }
        transform.localScale += Vector3.one * dir * scalingSpeed * Time.deltaTime;
    }
}

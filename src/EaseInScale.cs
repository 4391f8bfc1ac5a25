using System.Collections;
using UnityEngine;

/// <summary>
/// Grows the object from nothing to its authored scale over easeInTime, slow at first, each time
/// it is enabled.
/// </summary>
public class EaseInScale : MonoBehaviour
{
    public float easeInTime = 1f;

    private Vector3 scale;

    private void Awake()
    {
        scale = transform.localScale;
    }

    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(EaseIn());
    }

    private IEnumerator EaseIn()
    {
        float timer = 0f;
        while (timer < easeInTime)
        {
            float k = timer / easeInTime;
            transform.localScale = scale * (k * k);
            timer += Time.deltaTime;
            yield return null;
        }
        transform.localScale = scale;
    }
}

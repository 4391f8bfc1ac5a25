/*
 * Fades an image in from transparent to its starting alpha each time the object is enabled, and
 * restarts any fade already running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageAlphaEaseIn : MonoBehaviour
{
    [SerializeField]
    Image image;
    [SerializeField]
    float easeInTime = 1;

    //caching
    float a;
    Color color;

    void Awake()
    {
        a = image.color.a;
    }

    IEnumerator EaseIn()
    {
        float timer = 0;
        color = image.color;

        while (timer < easeInTime)
        {
            color.a = Mathf.Lerp(0, a, timer / easeInTime);
            image.color = color;

            timer += Time.deltaTime;
            yield return null;
        }

        // The loop stops before the timer reaches easeInTime, so the exact target alpha is set
        // here. With an ease time of zero or less, this sets it at once.
        color.a = a;
        image.color = color;
    }

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(EaseIn());
    }
}

/*
 * Types a string into a TextMeshPro label a few characters per real second and plays a sound on
 * each frame that adds characters. A separate coroutine blinks an underscore at the end of the
 * label. StartAnimation clears the label, restarts the typing and returns how long it will take.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class AnimatedText : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textUI = null;
    [SerializeField] private AudioSourceComponent audioSource = null;
    [SerializeField] private float textPerSecond = 5f;
    [SerializeField] private float tailTime = 0.05f;
    private bool tail = false;
    private Coroutine AnimationCoroutine;

    private void Awake()
    {
        textUI.text = "";
        if (tailTime > 0f)
        {
            StartCoroutine(FlashTail());
        }
    }

    /// <summary>
    /// Appends "_" and removes the last character on alternate ticks, every tailTime real seconds.
    /// The StopAllCoroutines call in StartAnimation ends this loop too.
    /// </summary>
    private IEnumerator FlashTail()
    {
        while (true)
        {
            tail = !tail;
            if (tail)
            {
                textUI.text += "_";
            } else {
                textUI.text = textUI.text.Remove(textUI.text.Length - 1);
            }
            yield return new WaitForSecondsRealtime(tailTime);
        }
    }

    private IEnumerator RunAnimation(string text)
    {
        float time = text.Length;

        int iterator = 0;
        float timer = 0f;
        while (timer < time)
        {
            // timer counts the characters due so far. At 5 per second a 0.1 s frame adds 0.5, so
            // character i appears once timer passes i.
            timer += Time.unscaledDeltaTime * textPerSecond;

            string output = "";
            for (int i = iterator; (i < timer && i < text.Length); ++i, ++iterator)
            {
                output += text[i];
            }

            if (output.Length > 0)
            {
                if (audioSource)
                {
                    audioSource.Play();
                }
                textUI.text += output;
            }
            yield return null;
        }
    }

    public float StartAnimation(string text)
    {
        StopAllCoroutines();
        textUI.text = "";
        AnimationCoroutine = StartCoroutine(RunAnimation(text));

        // Typing time in seconds; for example, 20 characters at 5 per second gives 4.
        return (text.Length / textPerSecond);
    }
}

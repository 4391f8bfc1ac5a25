/*
 * Plays a cinematic for each day. The directory maps day numbers, starting at 1, to lists of
 * lines. The manager shows the canvas, waits for a tap and types each line with AnimatedText. It
 * then fades out, runs the caller's callback and returns the global state to Game.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class CinematicContent
{
    public List<string> text = null;
}

public class CinematicDirectory : MonoBehaviour
{
    [SerializeField] private List<CinematicContent> cinematic = new List<CinematicContent>();

    public CinematicContent GetCinematic(int day)
    {
        // Days count from 1; day 0, or a day past the end of the list, gives null.
        if (day > 0 && day <= cinematic.Count)
        {
            return cinematic[day - 1];
        }
        else
        {
            return null;
        }
    }
}

public class CinematicManager : MonoBehaviour
{
    [SerializeField] private Canvas canvas = null;
    [SerializeField] private CinematicDirectory directory = null;
    [SerializeField] private SceneTransition transition = null;
    [SerializeField] private AnimatedText text = null;
    [SerializeField] private float startDelay = 0.5f;
    [SerializeField] private float timeBetweenTexts = 2f;
    [SerializeField] private float closeDelay = 0.5f;
    [SerializeField] private FadeScript fade = null;
    [SerializeField] private FadeScript gesture = null;

    private bool onClick = false;

    public void OnClick()
    {
        if (!transition.IsInTransit())
        {
            onClick = true;
        }
    }

    private IEnumerator RunCinematic(CinematicContent cinematic, UnityAction onAnimEnd)
    {
        canvas.enabled = true;
        
        // Cleared here so that a tap made before the cinematic started does not skip the wait.
        onClick = false;
        while (!onClick)
        {
            yield return null;
        }
        gesture.OnLerp();

        yield return new WaitForSecondsRealtime(startDelay);
        for (int i = 0; i < cinematic.text.Count; ++i)
        {
            float length = text.StartAnimation(cinematic.text[i]);
            // Each line stays up for its typing time plus the gap; for example, 20 characters at 5
            // per second with a 2 s gap wait 6 s.
            yield return new WaitForSecondsRealtime(length + timeBetweenTexts);
        }

        fade.OnLerp();
        // The callback runs before the close delay, while the canvas is still visible.
        onAnimEnd.Invoke();

        yield return new WaitForSecondsRealtime(closeDelay);
        canvas.enabled = false;
        GameStateHandler.GlobalOnState(GameStateHandler.State.Game);
    }

    public bool StartAnimation(int day, UnityAction onAnimEnd)
    {
        CinematicContent cinematic = directory.GetCinematic(day);
        if (cinematic != null)
        {
            StartCoroutine(RunCinematic(cinematic, onAnimEnd));
            return true;
        }
        // No cinematic exists for that day, so nothing starts and the caller gets false.
        return false;
    }
}

/*
 * Asks once for a store review. On start, it needs no saved Review key, a stage of at least
 * promptDay and today's attendance claimed; then it queues a popup for after the unlock
 * animations, shown after autoPopupDelay. Accepting saves 1 and closing saves 0, and either key
 * blocks future prompts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ReviewPrompt : MonoBehaviour
{
    [SerializeField] private UnlockAnimQueue unlockAnim;
    [SerializeField] private int promptDay = 31;
    [SerializeField] private CanvasEvents reviewCanvas;
    [SerializeField] private float autoPopupDelay = .5f;

    private void AutoPopup()
    {
        StartCoroutine(DoAutoPopup());
    }

    private IEnumerator DoAutoPopup()
    {
        yield return new WaitForSeconds(autoPopupDelay);
        reviewCanvas.Enable();
    }

    private void Start()
    {
        if (!PlayerPrefs.HasKey("Review") && GameData.resource.data.stage >= promptDay && GameData.dailies.data.claimedAttendance)
        {
            unlockAnim.AddOnAnimEnd(AutoPopup);
            return;
        }
    }

    public void OnReviewAccept()
    {
        PlayerPrefs.SetInt("Review", 1);
        PlayerPrefs.Save();
    }

    public void OnReviewClose()
    {
        // Closing after accepting keeps the stored 1.
        if (!PlayerPrefs.HasKey("Review"))
        {
            PlayerPrefs.SetInt("Review", 0);
            PlayerPrefs.Save();
        }
    }
}

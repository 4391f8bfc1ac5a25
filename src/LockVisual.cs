/*
 * Shows a day-gated lock: a positive day shows "DAY n" and the lock icon, while zero or less hides
 * both. A permanent lock stops catching raycasts, and its fade is applied at once through
 * SetLerpEnd rather than run as a lerp.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LockVisual : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI dayText;
    [SerializeField] private Image lockImage;
    [SerializeField] private Image hitboxImage;
    [SerializeField] private FadeScript fadeScript;

    public void SetDays(int day, bool permanent)
    {
        dayText.text = day > 0 ? "DAY " + day.ToString() : "";
        lockImage.enabled = day > 0;
        hitboxImage.raycastTarget = !permanent;
        fadeScript.SetFadeIn(permanent);
        fadeScript.SetLerpEnd();
    }
}

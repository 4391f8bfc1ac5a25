/*
 * One segment of a stage progress bar. The owner places it by index and width and drives its fill
 * through a Slider. It can slide it in, flash it and reveal its fill. It starts invisible, with
 * the mask and fill image hidden. OnBegin flashes it, shows the mask and fill and resets the fill
 * to zero, while SetFilled only hides the mask again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;

public class StageProgressBarNode : MonoBehaviour {
    [SerializeField] private Image image;
    [SerializeField] private Image filledImage;
    [SerializeField] private Image flash;
    [SerializeField] private Image mask;
    [SerializeField] private RectTransform fillTransform;
    [SerializeField] private float flashTime = 0.05f;
    [SerializeField] private float timesFlashed = 4;

    private RectTransform rectTransform;
    private Slider slider;
    [SerializeField] private float lerpPositionYoffset = -32;
    private EaseOutBackPosition lerp;
    private FadeScript fade;
    private CanvasGroup canvasGroup;

    private void Awake() {
        rectTransform = GetComponent<RectTransform>();
        slider = GetComponent<Slider>();
        fade = GetComponent<FadeScript>();
        lerp = GetComponent<EaseOutBackPosition>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    private void Start() {
        SetEmpty();
        canvasGroup.alpha = 0f;
    }

    public void SetWidth(int i, float width) {
        // Segments sit side by side: index 2 with width 50 is placed at x = 100, and the fill rect
        // gets the same width and height.
        rectTransform.anchoredPosition = new Vector2(i * width, 0);
        rectTransform.sizeDelta = new Vector3(width, rectTransform.sizeDelta.y);
        fillTransform.sizeDelta = new Vector3(width, rectTransform.sizeDelta.y);
    }

    public void SetEmpty() {
        mask.enabled = false;
        filledImage.enabled = false;
    }

    public void SetFilled() {
        mask.enabled = false;
    }

    public void SetFill(float fillAmount) {
        slider.value = fillAmount;
    }

    public void OnLerp() {
        // Moves from lerpPositionYoffset below (32 units by default) back up to the current
        // anchored position while the fade runs.
        lerp.OnLerp(rectTransform.anchoredPosition + Vector2.up * lerpPositionYoffset, rectTransform.anchoredPosition, null);
        fade.OnLerp();
    }

    public void OnBegin() { // on bar animation
        OnFlash();
        mask.enabled = true;
        filledImage.enabled = true;
        SetFill(0);
    }

    public void OnFlash() {
        // Stopping first keeps a repeated flash from running alongside one that has not finished.
        StopAllCoroutines();
        StartCoroutine(FlashNode());
    }

    private IEnumerator FlashNode() {
        Color noFlashColor = new Color(0, 0, 0, 0);
        // Each cycle is white, then transparent, for flashTime each, so the defaults give 4 cycles
        // of 0.1 s, 0.4 s in total.
        for (int i = 0; i < timesFlashed; i++) {
            flash.color = Color.white;
            yield return new WaitForSeconds(flashTime);
            flash.color = noFlashColor;
            yield return new WaitForSeconds(flashTime);
        }
    }
}

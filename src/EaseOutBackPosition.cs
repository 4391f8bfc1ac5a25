using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Moves the RectTransform's anchoredPosition from start to end, overshooting a little before it
/// settles.
/// </summary>
public class EaseOutBackPosition : LerpComponent
{
    [SerializeField] private Vector3 start;
    [SerializeField] private Vector3 end;

    private RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// The ease-out-back curve: 0 at 0, 1 at 1, about 1.1 near 0.6.
    /// </summary>
    public static float EaseOutBack(float x)
    {
        const float s = 1.70158f;
        x -= 1f;
        return 1f + (s + 1f) * x * x * x + s * x * x;
    }

    public void OnLerp(Vector3 start, Vector3 end, UnityAction onEnd)
    {
        this.start = start;
        this.end = end;
        OnLerp(onEnd, 1f);
    }

    private void SetPosition(Vector3 position)
    {
        rectTransform.anchoredPosition = position;
    }

    public override void SetLerpBegin(float speed)
    {
        SetPosition(speed > 0 ? start : end);
    }

    public override void SetLerp(float timer)
    {
        SetPosition(start + (end - start) * EaseOutBack(timer / time));
    }

    public override void SetLerpEnd(float speed)
    {
        SetPosition(speed > 0 ? end : start);
    }
}

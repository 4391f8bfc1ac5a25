using UnityEngine;

/// <summary>
/// Pops the local scale from startScale to endScale on the curve of EaseOutBackPosition.
/// </summary>
public class EaseOutBackScale : LerpComponent
{
    [SerializeField] private Vector3 startScale = Vector3.zero;
    [SerializeField] private Vector3 endScale = Vector3.one;

    public override void SetLerpBegin(float speed)
    {
        transform.localScale = speed > 0 ? startScale : endScale;
    }

    public override void SetLerp(float timer)
    {
        transform.localScale = startScale + (endScale - startScale) * EaseOutBackPosition.EaseOutBack(timer / time);
    }

    public override void SetLerpEnd(float speed)
    {
        transform.localScale = speed > 0 ? endScale : startScale;
    }
}

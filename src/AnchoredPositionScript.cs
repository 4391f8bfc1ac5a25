/*
 * Applies positions chosen by the PositionScript base to a UI element's anchoredPosition, which
 * drops the z value.
 */
using UnityEngine;

public class AnchoredPositionScript : PositionScript
{
    private RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    protected override void SetPosition(Vector3 position)
    {
        rectTransform.anchoredPosition = position;
    }
}

/*
 * Lerp component that moves a sprite's color from its Awake color toward targetColor, eased by
 * SmoothStep over timer/time. Begin and end snap the sprite to the start and target colors.
 */
using UnityEngine;

public class SpriteColorLerp : LerpComponent {
    [SerializeField] private SpriteRenderer sprite;

    private Color color = Color.white;
    [SerializeField] private Color targetColor = Color.white;

    private void Awake() {
        color = sprite.color;
    }

    public override void SetLerpBegin(float speed) {
        sprite.color = color;
    }

    public override void SetLerp(float timer) {
        sprite.color = Color.Lerp(color, targetColor, Mathf.SmoothStep(0, 1, timer / time));
    }

    public override void SetLerpEnd(float speed) {
        sprite.color = targetColor;
    }
}

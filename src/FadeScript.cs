using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the alpha of a CanvasGroup on this object, else of its Graphic, else of its SpriteRenderer.
/// </summary>
public class FadeScript : LerpComponent
{
    [SerializeField] private bool fadeIn = true;

    private bool cached;
    private CanvasGroup canvasGroup;
    private Graphic graphic;
    private SpriteRenderer sprite;

    /// <summary>
    /// True fades from 0 to 1, false from 1 to 0; a negative speed plays it backwards.
    /// </summary>
    public void SetFadeIn(bool fadeIn)
    {
        this.fadeIn = fadeIn;
    }

    private void SetAlpha(float alpha)
    {
        // Fetched on first use: locks and curtains are set before their object has woken.
        if (!cached)
        {
            canvasGroup = GetComponent<CanvasGroup>();
            graphic = GetComponent<Graphic>();
            sprite = GetComponent<SpriteRenderer>();
            cached = true;
        }
        if (canvasGroup)
        {
            canvasGroup.alpha = alpha;
        }
        else if (graphic)
        {
            Color color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }
        else if (sprite)
        {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
    }

    public override void SetLerpBegin(float speed = 1f)
    {
        SetAlpha((speed > 0) == fadeIn ? 0f : 1f);
    }

    public override void SetLerp(float timer)
    {
        SetAlpha(fadeIn ? Mathf.Lerp(0f, 1f, timer / time) : Mathf.Lerp(1f, 0f, timer / time));
    }

    public override void SetLerpEnd(float speed = 1f)
    {
        SetAlpha((speed > 0) == fadeIn ? 1f : 0f);
    }
}

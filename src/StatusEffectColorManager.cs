/*
 * Keeps three countdowns (hit, frozen and slow). Each frame while any is running, it writes the
 * tint of the first one still above zero, in that order, to every child sprite through one shared
 * property block. Black clears the tint, and disabling resets it all.
 */
using UnityEngine;

/// <summary>
/// Tints every sprite of its object through the shader's _BlendColor: a short flash on a hit,
/// over the frozen or slowed tint while those last.
/// </summary>
public class StatusEffectColorManager : MonoBehaviour
{
    private const float hitTime = 0.1f;

    private SpriteRenderer[] sprites;
    private MaterialPropertyBlock block;
    private Color hitColor;
    private float hitTimer;
    private float frozenTimer;
    private float slowTimer;

    private void Awake()
    {
        sprites = GetComponentsInChildren<SpriteRenderer>();
        block = new MaterialPropertyBlock();
    }

    public void OnHitEffect(Color color)
    {
        hitColor = color;
        hitTimer = hitTime;
        SetColor(color);
    }

    public void OnFrozenEffect(float duration)
    {
        // Max keeps the longer of the remaining and new times: 1.5 s left and a new 0.8 s stays
        // 1.5 s.
        frozenTimer = Mathf.Max(frozenTimer, duration);
    }

    public void OnSlowEffect(float duration)
    {
        slowTimer = Mathf.Max(slowTimer, duration);
    }

    private void Update()
    {
        // The frame that takes the last timer to zero or below still runs this branch and writes
        // black; after that Update does nothing.
        if (hitTimer > 0f || frozenTimer > 0f || slowTimer > 0f)
        {
            hitTimer -= Time.deltaTime;
            frozenTimer -= Time.deltaTime;
            slowTimer -= Time.deltaTime;

            if (hitTimer > 0f) SetColor(hitColor);
            else if (frozenTimer > 0f) SetColor(StatusEffectColor.onFrozen);
            else if (slowTimer > 0f) SetColor(StatusEffectColor.onSlow);
            else SetColor(Color.black);
        }
    }

    private void SetColor(Color color)
    {
        foreach (SpriteRenderer sprite in sprites)
        {
            sprite.GetPropertyBlock(block);
            block.SetColor("_BlendColor", color);
            sprite.SetPropertyBlock(block);
        }
    }

    private void OnDisable()
    {
        hitTimer = frozenTimer = slowTimer = 0f;
        SetColor(Color.black);
    }
}

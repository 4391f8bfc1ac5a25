/*
 * Remembers the sprite's starting color and restores it whenever the object is disabled, so a
 * reused object does not keep a tint.
 */
using UnityEngine;

public class SpriteColorResetOnDespawn : MonoBehaviour
{
    private SpriteRenderer sprite;
    private Color color;

    private void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        color = sprite.color;
    }

    private void OnDisable()
    {
        sprite.color = color;
    }
}

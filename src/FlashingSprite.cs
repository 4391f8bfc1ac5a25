/*
 * Blends the sprite between its starting color and the flash color along a sine in scaled time.
 * The color read in Awake serves as the resting color.
 */
using UnityEngine;

public class FlashingSprite : MonoBehaviour
{
    [SerializeField] private SpriteRenderer sprite = null;
    [SerializeField] private Color flashColor = Color.red;
    [SerializeField] private float flashSpeed = 1f;

    private Color color = Color.white;
    private float timer = 0f;

    private void Awake()
    {
        color = sprite.color;
    }

    private void Update()
    {
        // With a flashSpeed of 1, one full cycle takes 2π, about 6.3 s.
        timer += Time.deltaTime * flashSpeed;
        sprite.color = Color.Lerp(color, flashColor, Mathf.Sin(timer) * 0.5f + 0.5f);
    }
}

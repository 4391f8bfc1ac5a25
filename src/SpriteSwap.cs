/*
 * Switches an Image between its starting sprite and a list of other sprites, and goes back to the
 * starting sprite on enable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwap : MonoBehaviour
{
    [SerializeField] private List<Sprite> spriteList = new List<Sprite>();
    [SerializeField] private Image image;

    private void Awake()
    {
        // The starting sprite becomes index 0, so Swap(1) shows the first listed sprite.
        spriteList.Insert(0, image.sprite);
    }

    public void Swap(int sprite)
    {
        image.sprite = spriteList[sprite];
    }

    private void OnEnable()
    {
        Swap(0);
    }
}

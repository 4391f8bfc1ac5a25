/*
 * Shows a column's sort state: Ascending or Descending sets its arrow character and the selected
 * sprite, and Null clears the text and restores the sprite the Image started with.
 */
using UnityEngine;
using UnityEngine.UI;

public class SortButton : MonoBehaviour
{
    [SerializeField] private char descendingIndicator = '▼';
    [SerializeField] private char ascendingIndicator = '▲';
    [SerializeField] private Text indicator;
    [SerializeField] private Sprite selectedSprite;

    private Sprite normalSprite;
    private Image image;
    private bool selected;

    void Awake()
    {
        image = GetComponent<Image>();
        // Captured before the first SetSortOrder call so the Null case can put the original sprite
        // back.
        normalSprite = image.sprite;
        SetSortOrder(SortOrder.Null);
    }

    public void SetSortOrder(SortOrder sortOrder)
    {
        switch (sortOrder)
        {
            case SortOrder.Ascending:
                indicator.text = ascendingIndicator.ToString();
                image.sprite = selectedSprite;
                break;
            case SortOrder.Descending:
                indicator.text = descendingIndicator.ToString();
                image.sprite = selectedSprite;
                break;
            case SortOrder.Null:
                indicator.text = null;
                image.sprite = normalSprite;
                break;
        }
    }
}

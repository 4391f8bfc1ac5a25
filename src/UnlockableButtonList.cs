using UnityEngine;

public class UnlockableButtonList : MonoBehaviour
{
    [SerializeField]
    private UnlockableButton[] buttons;
    [SerializeField]
    private UnlockAnimQueue unlockAnim;

    /// <summary>
    /// Loads every button, locked or not; a button waiting for its unlock animation stays hidden
    /// until the animation shows it.
    /// </summary>
    public void Load()
    {
        foreach (UnlockableButton button in buttons)
        {
            button.Load();
            bool animate = button.CanBeUnlocked();
            button.gameObject.SetActive(button.IsUnlocked() && !animate);
            if (animate)
            {
                unlockAnim.QueueButtonAnim(button);
            }
        }
    }
}

/*
 * Plays the unlock animation for an UnlockableButton. It fires the pre-end event only when the
 * queue has nothing more queued, and it skips saving while testing is set.
 */
using UnityEngine;

public class ButtonUnlockAnim : GameObjectUnlockAnim<UnlockableButton>
{
    [SerializeField]
    private bool testing;

    protected override void OnAnimPreEnd()
    {
        if (!unlockAnimQueue.IsQueuing())
            onAnimPreEnd.Invoke();
    }

    protected override void SaveUnlock()
    {
        if (!testing)
            unlock.SaveUnlock();
    }
}

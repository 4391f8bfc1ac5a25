/*
 * Saves a shop tab's unlock as shown, and signals the pre-end only when no further animations wait
 * in the queue.
 */
using UnityEngine;

public class TabUnlockAnim : GameObjectUnlockAnim<ShopTabButton>
{
    protected override void OnAnimPreEnd()
    {
        if (!unlockAnimQueue.IsQueuing())
            onAnimPreEnd.Invoke();
    }

    protected override void SaveUnlock()
    {
        GameData.resource.data.tabUnlocked[(int)unlock.tab] = true;
        GameData.resource.Save();
    }
}

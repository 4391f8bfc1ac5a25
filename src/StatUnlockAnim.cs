using System.Collections;
using UnityEngine;

public class StatUnlockAnim : GameObjectUnlockAnim<StatUI>
{
    [SerializeField]
    private Shop shop;
    [SerializeField]
    private float tabSwitchTime = .3f;

    protected override void OnAnimPreEnd()
    {
        // The pre-end callback is held back while further unlocks are queued.
        if (!unlockAnimQueue.IsQueuing())
            onAnimPreEnd.Invoke();
    }

    /// <summary>
    /// Switches to the stats tab first, so that the row is visible when the animation starts.
    /// </summary>
    private IEnumerator SwitchTab()
    {
        if (!shop.IsTab(Shop.Tab.PLAYER))
        {
            shop.SwitchTab(Shop.Tab.PLAYER);
            yield return new WaitForSecondsRealtime(tabSwitchTime);
        }

        base.UnlockBeginAnim();
    }

    protected override void UnlockBeginAnim()
    {
        StartCoroutine(SwitchTab());
    }

    protected override void SaveUnlock()
    {
        GameData.stat.data.statUnlocked[(int)unlock.id] = true;
        GameData.stat.Save();
    }
}

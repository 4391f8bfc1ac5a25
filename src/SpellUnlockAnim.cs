/*
 * Plays the unlock animation for a SpellUI. Before the base animation starts, it switches the shop
 * to the spell tab and the list to the spell's tier page, waiting a fixed real-time delay after
 * each switch it makes. It marks the spell as unlocked in saved data unless testing is set.
 */
using UnityEngine;
using System.Collections;

public class SpellUnlockAnim : GameObjectUnlockAnim<SpellUI>
{
    [SerializeField]
    private Shop shop;
    [SerializeField]
    private SpellUIList spellList;
    [SerializeField]
    private float tabSwitchTime = .3f;
    [SerializeField]
    private float tierSwitchTime = .3f;
    [SerializeField]
    private bool testing;


    protected override void OnAnimPreEnd()
    {
        if(!unlockAnimQueue.IsQueuing())
            onAnimPreEnd.Invoke();
    }

    /// <summary>
    /// Each wait happens only when a switch was actually needed, so an already visible tier starts
    /// the animation at once.
    /// </summary>
    IEnumerator RunAnim()
    {
        if (!shop.IsTab(Shop.Tab.SPELL))
        {
            shop.SwitchTab(Shop.Tab.SPELL);
            yield return new WaitForSecondsRealtime(tabSwitchTime);
        }

        if (!spellList.IsShowingTier(unlock.tier - 1))
        {
            spellList.OnTierButton(unlock.tier - 1);
            yield return new WaitForSecondsRealtime(tierSwitchTime);
        }

        base.UnlockBeginAnim();
    }

    protected override void UnlockBeginAnim()
    {
        StartCoroutine(RunAnim());
    }

    protected override void SaveUnlock()
    {
        // Saves only when the flag is still unset, which avoids a redundant write if the spell was
        // already recorded as unlocked.
        if (!testing && !GameData.spell.data.spellUnlocked[(int)unlock.id])
        {
            GameData.spell.data.spellUnlocked[(int)unlock.id] = true;
            GameData.spell.Save();
        }
    }
}

/*
 * Base for a shop tab page. It decides whether the tab is unlocked by comparing the highest day
 * reached with dayUnlock. LoadTab caches the Canvas and EaseOutBackPosition. The canvas is toggled
 * on open and close, and the page slides through the transition, optionally closing when the slide
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTab : MonoBehaviour
{
    [SerializeField]
    private Shop.Tab tab;
    [SerializeField]
    private int dayUnlock;
    [SerializeField]
    protected AchievementList achievement;
    [SerializeField]
    protected QuestList quest;

    private Canvas canvas;
    private EaseOutBackPosition transition;

    public int GetDayUnlocked()
    {
        return dayUnlock;
    }

    public bool CanBeUnlocked()
    {
        // True only for tabs with a day requirement whose unlock flag in saved data is still
        // unset; Shop uses this to queue the unlock animation.
        return dayUnlock > 0 && !GameData.resource.data.tabUnlocked[(int)tab];
    }

    public bool IsUnlocked()
    {
        // A dayUnlock of 0 means always unlocked; a dayUnlock of 5 unlocks once maxStage reaches
        // 5.
        return dayUnlock == 0 || GameData.statistic.data.maxStage >= dayUnlock;
    }
    
    /// <summary>
    /// Must run before OnOpenTab, OnCloseTab or DoTransition, which all use the cached components.
    /// </summary>
    public virtual void LoadTab()
    {
        canvas = GetComponent<Canvas>();
        transition = GetComponent<EaseOutBackPosition>();
    }

    public virtual void OnOpenTab()
    {
        canvas.enabled = true;
    }

    public virtual void OnCloseTab()
    {
        canvas.enabled = false;
    }

    public void DoTransition(Vector3 start, Vector3 end, bool closeOnEnd = false)
    {
        if (closeOnEnd)
        {
            // Passing OnCloseTab as the callback disables the canvas when the slide finishes.
            transition.OnLerp(start, end, OnCloseTab);
        }
        else
        {
            transition.OnLerp(start, end, null);
        }
    }
}

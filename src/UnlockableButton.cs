using UnityEngine;

/// <summary>
/// A menu button that opens on a campaign day; until its unlock animation has played it stays
/// hidden.
/// </summary>
public abstract class UnlockableButton : MonoBehaviour
{
    [SerializeField]
    private int dayUnlock;

    public virtual void Load()
    {
    }

    /// <summary>
    /// Saves that the unlock animation has played.
    /// </summary>
    public abstract void SaveUnlock();

    /// <summary>
    /// Uses the best stage ever reached, as the tabs do.
    /// </summary>
    public bool IsUnlocked()
    {
        return dayUnlock == 0 || GameData.statistic.data.maxStage >= dayUnlock;
    }

    /// <summary>
    /// Subclasses add that the unlock is not yet saved; buttons with dayUnlock 0 never animate.
    /// </summary>
    public virtual bool CanBeUnlocked()
    {
        return dayUnlock > 0 && IsUnlocked();
    }
}

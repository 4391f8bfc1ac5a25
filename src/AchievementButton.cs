/*
 * Binds an unlockable button to an AchievementList, so loading, saving the unlock and the unlock
 * check all go through that list's saved flag.
 */
using UnityEngine;

public class AchievementButton : UnlockableButton
{
    [SerializeField]
    private AchievementList achievement;

    public override void Load()
    {
        achievement.Load();
    }

    public override void SaveUnlock()
    {
        achievement.SetUnlocked();
    }

    public override bool CanBeUnlocked()
    {
        // Unlocking is allowed only when the base check passes and the list is not already
        // unlocked.
        return base.CanBeUnlocked() ? !achievement.IsUnlocked() : false;
    }
}

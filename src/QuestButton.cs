using UnityEngine;

/// <summary>
/// Unlock button for the daily quests, saving unlock in quest data.
/// </summary>
public class QuestButton : UnlockableButton
{
    [SerializeField]
    private QuestList quest;

    public override void Load()
    {
        quest.Load();
    }

    public override void SaveUnlock()
    {
        quest.SetUnlocked();
    }

    public override bool CanBeUnlocked()
    {
        return base.CanBeUnlocked() && !quest.IsUnlocked();
    }
}

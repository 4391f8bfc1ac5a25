using UnityEngine;

/// <summary>
/// Unlock button for the attendance calendar, saving unlock in dailies data.
/// </summary>
public class AttendanceButton : UnlockableButton
{
    [SerializeField]
    private AttendanceRewardManager attendance;

    public override void SaveUnlock()
    {
        attendance.SetUnlocked();
    }

    public override bool CanBeUnlocked()
    {
        return base.CanBeUnlocked() && !attendance.IsUnlocked();
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily login calendar: one reward a day, the slots in turn. Only claims count, so a missed
/// day does not break the streak.
/// </summary>
public class AttendanceRewardManager : MonoBehaviour
{
    [SerializeField]
    private AttendanceResourceReward[] rewards;
    [SerializeField]
    private Button claimButton;
    /// <summary>
    /// One bar per Resource, for the claim animation.
    /// </summary>
    [SerializeField]
    private ResourceBar[] resourceBar = new ResourceBar[5];
    [SerializeField]
    private int purchaseAnimCount = 5;

    public bool IsUnlocked()
    {
        return GameData.dailies.data.attendanceUnlocked;
    }

    public void SetUnlocked()
    {
        if (!GameData.dailies.data.attendanceUnlocked)
        {
            GameData.dailies.data.attendanceUnlocked = true;
            GameData.dailies.Save();
        }
    }

    private void Start()
    {
        UpdateUI();
    }

    public void OnDailyReset()
    {
        UpdateUI();
    }

    /// <summary>
    /// Today's slot: the one claimed today, else the next to claim.
    /// </summary>
    private int GetToday()
    {
        DailiesData dailies = GameData.dailies.data;
        return (dailies.claimedAttendance ? dailies.attendanceStreak - 1 : dailies.attendanceStreak) % rewards.Length;
    }

    private void UpdateUI()
    {
        int today = GetToday();
        for (int i = 0; i < rewards.Length; i++)
        {
            rewards[i].SetState(i < today || (i == today && GameData.dailies.data.claimedAttendance), i == today);
        }
        claimButton.interactable = !GameData.dailies.data.claimedAttendance;
    }

    public void OnClaim()
    {
        if (!GameData.dailies.data.claimedAttendance)
        {
            AttendanceResourceReward reward = rewards[GetToday()];
            Shop.AddResource(reward.GetResource(), reward.GetCount());
            GameData.resource.Save();

            GameData.dailies.data.claimedAttendance = true;
            GameData.dailies.data.attendanceStreak++;
            GameData.dailies.Save();

            resourceBar[(int)reward.GetResource()].PurchaseAnim(claimButton.transform.position, purchaseAnimCount);
            UpdateUI();
        }
    }
}

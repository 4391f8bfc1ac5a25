/*
 * Opens a leaderboard from the UI. When signed in, it shows the general leaderboard once the
 * player has prestiged at least once, otherwise the campaign-days one. When offline it asks to
 * reconnect; after that sign-in attempt it pushes the current stage and cumulative stage scores
 * before showing the board.
 */
using UnityEngine;

public class LeaderboardUI : MonoBehaviour
{
    private void OnShowLeaderboard()
    {
        if(GameData.statistic.data.prestigeCount > 0)
        {
            SocialDirectory.ShowLeaderboard();
        }
        else
        {
            SocialDirectory.ShowCampaignDaysLeaderboard();
        }
    }

    [SerializeField] private ConfirmationPopup confirmationPopup;
    public void ShowLeaderboard()
    {
        if(PlayGameService.IsOnline()) OnShowLeaderboard();
        else confirmationPopup.SetConfirmationPopup("Disconnected", "<b>Connect to <color=#99ff99>Google Play Game Services</color> to view your rankings?</b>", Reconnect);
    }

    private void OnReconnect()
    {
        SocialDirectory.UpdateCampaignDaysScore(GameData.resource.data.stage);
        SocialDirectory.UpdateCumulativeDaysScore(GameData.statistic.data.cumulativeStage);
        OnShowLeaderboard();
    }

    private void Reconnect()
    {
        // OnReconnect runs when the sign-in attempt finishes, whether or not it succeeded, because
        // SignIn calls its callback on both outcomes.
        PlayGameService.SignIn(OnReconnect);
    }
}

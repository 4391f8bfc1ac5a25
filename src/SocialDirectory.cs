/*
 * Static helpers over Unity's Social API and Google Play Games. The cumulative and campaign
 * leaderboards each have a report-score call and a show call, and one more call opens the general
 * leaderboard UI. The score callbacks ignore the success flag.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SocialDirectory : MonoBehaviour {
    public static void ShowLeaderboard() {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public static void UpdateCumulativeDaysScore(int score) {
        Social.ReportScore(score, "CUMULATIVE_STAGE_LEADERBOARD_ID", (bool success) => {
        });
    }

    public static void ShowCumulativeDaysLeaderboard() {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("CUMULATIVE_STAGE_LEADERBOARD_ID");
    }

    public static void UpdateCampaignDaysScore(int score) {
        Social.ReportScore(score, "CAMPAIGN_STAGE_LEADERBOARD_ID", (bool success) => {
        });
    }

    public static void ShowCampaignDaysLeaderboard() {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("CAMPAIGN_STAGE_LEADERBOARD_ID");
    }
}

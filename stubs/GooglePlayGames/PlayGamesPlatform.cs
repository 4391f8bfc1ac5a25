// Stands in for Google Play Games' PlayGamesPlatform: shows the leaderboards by printing the best
// scores that UnityEngine.Social keeps.
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>
        /// The configuration is ignored in this stub, unlike Google Play Games, where the new
        /// instance is built with it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        // Every board with a score.
        public void ShowLeaderboardUI()
        {
            if (Social.bestScores.Count == 0)
            {
                Debug.Log("Leaderboards: no scores");
            }
            foreach (string id in Social.bestScores.Keys)
            {
                ShowLeaderboardUI(id);
            }
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long score;
            if (Social.bestScores.TryGetValue(leaderboardId, out score))
            {
                Debug.Log("Leaderboard " + leaderboardId + ": " + score);
            }
            else
            {
                Debug.Log("Leaderboard " + leaderboardId + ": no score");
            }
        }
    }
}

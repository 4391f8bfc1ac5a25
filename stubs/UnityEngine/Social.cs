// Stands in for UnityEngine.Social backed by Google Play Games: one local player, and the best score
// reported to each leaderboard, kept by leaderboard id.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly SortedDictionary<string, long> bestScores = new SortedDictionary<string, long>();

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!bestScores.TryGetValue(board, out best) || score > best)
            {
                bestScores[board] = score;
            }
            callback(true);
        }
    }
}

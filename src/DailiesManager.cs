/*
 * Runs the daily reset. Load applies a reset that is already due, then starts a loop that checks
 * the clock each real second.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;

public class DailiesManager : MonoBehaviour
{
    [SerializeField] private AttendanceRewardManager dailyRewards = null;
    [SerializeField] private QuestList dailyQuests = null;
    [SerializeField] private HeroSummonManager freeSummon = null;
    [SerializeField] private RubyAd rubyAd = null;

    public void Load()
    {
        // Compares the local clock time with the stored time of the next reset.
        if (DateTime.Now >= GameData.dailies.data.nextReset)
        {
            GameData.dailies.data.OnDailyReset();
            GameData.dailies.Save();
        }
        StartCoroutine(DailiesCountdown());
    }

    private IEnumerator DailiesCountdown()
    {
        while (true)
        {
            // Resets found while the loop runs are also passed to the rewards, quests, free summon
            // and ruby ad components; the check in Load does not notify them.
            if (DateTime.Now >= GameData.dailies.data.nextReset)
            {
                GameData.dailies.data.OnDailyReset();
                GameData.dailies.Save();
                dailyRewards.OnDailyReset();
                dailyQuests.OnDailyReset();
                freeSummon.OnDailyReset();
                rubyAd.OnDailyReset();
            }

            yield return new WaitForSecondsRealtime(1f);
        }
    }
}

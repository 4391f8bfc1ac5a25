using UnityEngine;
using TMPro;

/// <summary>
/// Ends a won day: credits the day's gold, moves on to the next day and saves the progress and the
/// battle statistics. The screen's buttons go on to the next day or back to the shop.
/// </summary>
public class VictoryScreenHandler : MonoBehaviour
{
    [SerializeField] private CanvasEvents canvasEvent;
    [SerializeField] private ResourceDirectory formula;
    [SerializeField] private SceneTransition transition;
    [SerializeField] private TextMeshProUGUI dayText;
    [SerializeField] private TextMeshProUGUI goldText;
    [SerializeField] private TextMeshProUGUI statsText;
    [SerializeField] private bool autoContinue;

    public void OnVictory()
    {
        canvasEvent.Enable();
        dayText.text = "DAY " + GameData.resource.data.stage + " CLEARED";
        statsText.text = "KILLS " + (GameplayStatistics.mobsKilled + GameplayStatistics.bossesKilled)
            + "\nACCURACY " + GameplayStatistics.GetShotAccuracy() + "%";
        goldText.text = "+" + EndDay();
    }

    /// <summary>
    /// With autoContinue the next day starts without the screen.
    /// </summary>
    public bool CanContinue()
    {
        return autoContinue;
    }

    public void OnVictoryAutoContinue()
    {
        EndDay();
        transition.LoadCampaignMode();
    }

    /// <summary>
    /// Gold and crates picked up during the day are already credited; this adds the day's reward.
    /// </summary>
    private int EndDay()
    {
        int gold = formula.GetStageGold(GameData.resource.data.stage);
        GameData.resource.data.AddGold(gold);

        GameData.statistic.data.cumulativeStage++;
        if (++GameData.resource.data.stage > GameData.statistic.data.maxStage)
        {
            GameData.statistic.data.maxStage = GameData.resource.data.stage;
        }

        GameplayStatistics.SaveStatistics(GameData.statistic.data);
        GameData.resource.Save();
        GameData.statistic.Save();
        return gold;
    }
}

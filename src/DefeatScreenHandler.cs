using UnityEngine;
using TMPro;

/// <summary>
/// Ends a lost day: the day stays, what was picked up and the battle statistics are saved. The
/// screen's buttons retry the day or go back to the shop.
/// </summary>
public class DefeatScreenHandler : MonoBehaviour
{
    [SerializeField] private CanvasEvents canvasEvent;
    [SerializeField] private TextMeshProUGUI dayText;
    [SerializeField] private TextMeshProUGUI statsText;

    public void OnDefeat()
    {
        canvasEvent.Enable();
        dayText.text = "DAY " + GameData.resource.data.stage + " FAILED";
        statsText.text = "KILLS " + (GameplayStatistics.mobsKilled + GameplayStatistics.bossesKilled)
            + "\nACCURACY " + GameplayStatistics.GetShotAccuracy() + "%";

        GameplayStatistics.SaveStatistics(GameData.statistic.data);
        GameData.resource.Save();
        GameData.statistic.Save();
    }
}

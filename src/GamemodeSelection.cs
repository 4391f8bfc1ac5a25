/*
 * Fills in the campaign day label, and asks for confirmation before loading campaign mode at the
 * saved stage.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GamemodeSelection : MonoBehaviour
{
    [SerializeField]
    ConfirmationPopup confirmationPopup;
    [SerializeField]
    SceneTransition transition;
    [SerializeField]
    TextMeshProUGUI campaignDay;

    public void OnCanvasEnabled()
    {
        campaignDay.text = "DAY " + GameData.resource.data.stage;

        // Added only when the best stage reached is beyond the current one, so stage 3 with a best
        // of 7 reads "DAY 3 of 7".
        if (GameData.statistic.data.maxStage > GameData.resource.data.stage)
            campaignDay.text += " <i><color=#bbbbbb>of " + GameData.statistic.data.maxStage + "</color></i>";
    }

    public void OnCampaign()
    {
        confirmationPopup.SetConfirmationPopup("Campaign Mode",
                "Start <b>Day " + GameData.resource.data.stage + "</b> of <b>Campaign Mode</b>?",
                transition.LoadCampaignMode);
    }
}

/*
 * Title screen logic. Start loads its own copies of resource and statistic data. A tap, ignored
 * during a scene transition, opens campaign mode for a fresh save (stage 1 and max stage 1) and
 * the shop otherwise. Escape asks for confirmation before quitting.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    [SerializeField] private SceneTransition sceneTransition;
    [SerializeField] private ConfirmationPopup confirmationPopup;

    /// <summary>
    /// These instances are separate from GameData and only filled in Start, so taps before Start
    /// would read unloaded data.
    /// </summary>
    ResourceDataManager resourceData = new ResourceDataManager();
    StatisticDataManager statisticData = new StatisticDataManager();

    private void Start()
    {
        resourceData.Load();
        statisticData.Load();
    }

    public void OnTapAnywhere()
    {
        if(!sceneTransition.IsInTransit())
        {
            if (resourceData.data.stage == 1 && statisticData.data.maxStage == 1)
            {
                sceneTransition.LoadCampaignMode();
            }
            else
            {
                sceneTransition.LoadShop();
            }
        }
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            confirmationPopup.SetConfirmationPopup("Exit", "<color=red><b><i>Are you sure you want to exit?</i></b></color>", Application.Quit);
        }
    }
}

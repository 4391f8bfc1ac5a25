using UnityEngine;

/// <summary>
/// The pause screen: resume counts the game back in; quit saves the day so far and goes to the
/// shop.
/// </summary>
public class PauseScreenHandler : MonoBehaviour
{
    [SerializeField] private CanvasEvents canvasEvent;
    [SerializeField] private GameStateHandler gameState;
    [SerializeField] private SceneTransition transition;

    public void OnPause()
    {
        canvasEvent.Enable();
    }

    public void OnResume()
    {
        canvasEvent.Disable();
        gameState.OnCountdownUnpause();
    }

    public void OnQuit()
    {
        GameplayStatistics.SaveStatistics(GameData.statistic.data);
        GameData.resource.Save();
        GameData.statistic.Save();
        transition.LoadShop();
    }
}

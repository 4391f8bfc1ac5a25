/*
 * Holds the game's current state in one static field that all instances share and that IsState
 * reads. Each On method sets the state, switches the pause script and canvas events, and hands off
 * to the matching screen handler. Victory and defeat first collect every remaining coin so that
 * its value is credited.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GameStateHandler : MonoBehaviour
{
    public enum State
    {
        Null,
        Game,
        Victory,
        Defeat,
        Paused,
        Countdown
    }

    [SerializeField]
    CanvasEvents canvasEvent;
    static GameStateHandler.State state;
    [SerializeField]
    VictoryScreenHandler victory;
    [SerializeField]
    DefeatScreenHandler defeat;
    [SerializeField]
    PauseScreenHandler pause;
    [SerializeField]
    CountdownScreenHandler countdown;
    [SerializeField]
    PauseScript pauseScript;

    void Awake()
    {
        // The static field outlives the scene, so it is reset here to keep an earlier scene's
        // state from carrying over.
        state = State.Null;
    }

    //state checkers
    public static bool IsState(State state)
    {
        return (GameStateHandler.state == state);
    }

    void PickupAllCoins()
    {
        // Finds only active objects with the Coin tag, and each of them needs a Coin component.
        GameObject[] allCoins = GameObject.FindGameObjectsWithTag("Coin");

        for (int i = 0; i < allCoins.Length; i++)
            allCoins[i].GetComponent<Coin>().Pickup();
    }

    public void OnVictory()
    {
        state = State.Victory;
        PickupAllCoins();
        canvasEvent.Enable();
        victory.OnVictory();
    }

    public void OnDefeat()
    {
        state = State.Defeat;
        pauseScript.enabled = true;
        PickupAllCoins();
        canvasEvent.Enable();
        defeat.OnDefeat();
    }

    public void OnPause()
    {
        state = State.Paused;
        pauseScript.enabled = true;
        canvasEvent.Enable();
        pause.OnPause();
    }

    public void OnCountdownUnpause()
    {
        state = State.Countdown;
        pauseScript.enabled = true;
        canvasEvent.Enable();
        countdown.OnCountdown();
    }

    public void OnGame()
    {
        state = State.Game;
        pauseScript.enabled = false;
        canvasEvent.Disable();
    }

    //global-set
    public static void GlobalOnState(State state)
    {
        // Sets the state without touching the pause script, the canvas or any screen.
        GameStateHandler.state = state;
    }

    public bool CanContinue()
    {
        return victory.CanContinue();
    }

    public void OnVictoryAutoContinue()
    {
        // Collects the coins but leaves the state unchanged.
        PickupAllCoins();
        victory.OnVictoryAutoContinue();
    }
}

using UnityEngine;

/// <summary>
/// Holds game time still while enabled. It starts disabled; the game state turns it on and off.
/// </summary>
public class PauseScript : MonoBehaviour
{
    private void OnEnable()
    {
        Time.timeScale = 0f;
    }

    private void OnDisable()
    {
        Time.timeScale = 1f;
    }
}

/*
 * Turns the assigned canvas on when this object wakes, whatever state it was saved in.
 */
using UnityEngine;

public class CanvasAwake : MonoBehaviour
{
    [SerializeField] private Canvas canvas = null;

    private void Awake()
    {
        canvas.enabled = true;
    }
}

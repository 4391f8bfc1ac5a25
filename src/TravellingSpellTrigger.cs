/*
 * Moves the trigger from its starting local position to target over timeToReach seconds, then
 * snaps it to target and disables itself.
 */
using UnityEngine;

public class TravellingSpellTrigger : SpellTrigger
{
    [SerializeField] private float timeToReach = 1;
    [SerializeField] private Rigidbody2D rigid;
    [SerializeField] private Vector3 target;

    private float timer;
    private Vector3 originalPosition;

    private void Awake()
    {
        // Captured once, so every activation starts from the same point.
        originalPosition = transform.localPosition;
    }

    protected virtual void OnEnable()
    {
        timer = 0;
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer > timeToReach)
        {
            enabled = false;
            transform.localPosition = target;
            return;
        }
        // With timeToReach 1, at 0.25 seconds the trigger sits a quarter of the way along.
        transform.localPosition = Vector3.Lerp(originalPosition, target, timer / timeToReach);
    }
}

using UnityEngine;

/// <summary>
/// On the main camera: shakes it around its rest position. A new shake replaces the running one.
/// </summary>
public class CameraShaker : MonoBehaviour
{
    private static CameraShaker instance;

    private Vector3 origin;
    private float amount;
    private float decay;
    private float timer;

    private void Awake()
    {
        instance = this;
        origin = transform.localPosition;
        Cursor.mainCamera = GetComponent<Camera>();
    }

    /// <summary>
    /// Unset parameters shake nothing.
    /// </summary>
    public static void Shake(CameraShakeParameters parameters)
    {
        if (parameters == null) return;

        instance.amount = parameters.shakeAmount;
        instance.decay = parameters.shakeDecay;
        instance.timer = parameters.shakeDuration;
    }

    private void Update()
    {
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            amount = Mathf.Max(0f, amount - decay * Time.deltaTime);
            transform.localPosition = timer > 0f ? origin + (Vector3)(Random.insideUnitCircle * amount) : origin;
        }
    }
}

/// <summary>
/// A shake of shakeAmount world units, shrinking by shakeDecay per second, for shakeDuration
/// seconds.
/// </summary>
[System.Serializable]
public class CameraShakeParameters {
  public float shakeAmount;
  public float shakeDecay;
  public float shakeDuration;
}

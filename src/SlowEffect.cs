/// <summary>
/// percent is the share of speed taken away (0.4 slows to 60 %, 1 freezes); duration in seconds.
/// </summary>
[System.Serializable]
public class SlowEffect {
  public float percent;
  public float duration;
}

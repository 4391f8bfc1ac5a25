/// <summary>
/// Lock visual tagged with the stat whose unlock stage StatLockManager looks up for it.
/// </summary>
public class StatLockVisual : LockVisual {
    public STAT id = STAT.Null;
}

/// <summary>
/// Lock visual bound to the shop tab whose unlock day it shows.
/// </summary>
public class TabLockVisual : LockVisual {
    public ShopTab tab;
}

/*
 * Counts gameplay events for the current run in eight slots of one array. Static properties reach
 * the array through the single instance set in Awake. SaveStatistics adds the counts into the
 * saved StatisticData and then zeroes them, so each run is added once.
 */
using UnityEngine;
using TMPro;

public class GameplayStatistics : MonoBehaviour
{
    static GameplayStatistics instance;
    /// <summary>
    /// Must cover every index the properties use, 0 to 7.
    /// </summary>
    static int statCount = 8;
    int[] stat = new int[statCount];

    void Awake()
    {
        instance = this;
    }

    void ResetStatistics()
    {
        for (int i = 0; i < statCount; i++)
            stat[i] = 0;
    }

    //save
    public static void SaveStatistics(StatisticData statistic)
    {
        statistic.mobsKilled += mobsKilled;
        statistic.bossesKilled += bossesKilled;
        statistic.shotsFired += shotsFired;
        statistic.shotsCrit += shotsCrit;
        statistic.shotsLanded += shotsLanded;
        statistic.spellsCasted += spellsCasted;
        statistic.damageDealt += damageDealt;

        // Because the counts are zeroed after adding, a second call adds nothing until new events
        // are counted.
        instance.ResetStatistics();
    }

    //get-set
    public static int mobsKilled
    {
        get { return instance.stat[0]; }
        set { instance.stat[0] = value; }
    }

    public static int bossesKilled
    {
        get { return instance.stat[1]; }
        set { instance.stat[1] = value; }
    }

    public static int shotsFired
    {
        get { return instance.stat[2]; }
        set { instance.stat[2] = value; }
    }

    public static int shotsCrit
    {
        get { return instance.stat[3]; }
        set { instance.stat[3] = value; }
    }

    public static int shotsLanded
    {
        get { return instance.stat[4]; }
        set { instance.stat[4] = value; }
    }

    public static int revivals
    {
        get { return instance.stat[5]; }
        set { instance.stat[5] = value; }
    }

    public static int spellsCasted
    {
        get { return instance.stat[6]; }
        set { instance.stat[6] = value; }
    }

    public static int damageDealt
    {
        get { return instance.stat[7]; }
        set { instance.stat[7] = value; }
    }

    public static int GetShotAccuracy()
    {
        // Rounds to the nearest whole percent: 2 landed of 3 fired gives 66.67 + 0.5, which
        // truncates to 67. With no shots fired it returns 0 instead of dividing by zero.
        return (shotsFired > 0) ? (int)(((float)shotsLanded / (float)shotsFired) * 100 + 0.5f) : 0;
    }
}

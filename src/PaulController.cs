/*
 * Loads like its base shooter controller, then forces the alternate shooter's crit chance to 100.
 */
using UnityEngine;

public class PaulController : AlternateShooterController
{
    public override void Load(float playerDamage, int level)
    {
        base.Load(playerDamage, level);
        alternateShooter.GetStats().critChance = 100;
    }
}

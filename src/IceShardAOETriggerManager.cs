/*
 * Adds a call that overrides the freeze duration on every listed ice-shard trigger.
 */
using UnityEngine;

public class IceShardAOETriggerManager : BaseSpellTriggerManager<IceShardAoETrigger>
{
    public void SetFreezeDuration(float freezeDuration)
    {
        foreach(IceShardAoETrigger trigger in spellTrigger)
        {
            trigger.SetFreezeDuration(freezeDuration);
        }
    }
}

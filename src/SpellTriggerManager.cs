/*
 * Closes the generic manager over SpellTrigger so it can be attached as a component.
 */
using UnityEngine;

public class SpellTriggerManager : BaseSpellTriggerManager<SpellTrigger>
{

}

/*
 * After the base sets up a spawned spell animation, copies each indicator child's position and
 * rotation onto the spell child at the same index. The spell therefore needs at least as many
 * children as the indicator.
 */
using UnityEngine;

public class DraggableMultiSpell : DraggableSpell
{
    protected override void PostGenerateSpellAnim(GameObject spellAnim)
    {
        base.PostGenerateSpellAnim(spellAnim);

        for (int j = 0; j < indicator.transform.childCount; ++j)
        {
            spellAnim.transform.GetChild(j).transform.position = indicator.transform.GetChild(j).transform.position;
            spellAnim.transform.GetChild(j).transform.rotation = indicator.transform.GetChild(j).transform.rotation;
        }
    }
}

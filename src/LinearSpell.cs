/*
 * A drag-aimed spell that adds no behavior of its own.
 */
using UnityEngine;

public class LinearSpell : DraggableSpell
{
    private void Update()
    {
        base.Update();
    }
}

/*
 * Makes PositionScript lerps move the transform's local position instead of its world position.
 */
using UnityEngine;

public class LocalPositionScript : PositionScript
{
    protected override void SetPosition(Vector3 position)
    {
        transform.localPosition = position;
    }
}

/*
 * Follows a transform without being parented to it: each LateUpdate sets the local position to the
 * target's world position plus an offset. SetParent must be called before the first frame.
 */
using UnityEngine;

public class FosterChild : MonoBehaviour
{
    private Transform parent = null;
    private Vector3 offset = Vector3.zero;

    public void SetOffset(Vector3 offset)
    {
        this.offset = offset;
    }

    public void SetParent(Transform parent)
    {
        this.parent = parent;
    }

    private void LateUpdate()
    {
        transform.localPosition = parent.transform.position + offset;
    }
}

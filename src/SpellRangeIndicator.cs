using UnityEngine;

/// <summary>
/// The drag-cast indicator: it stays under the pointer, at its own depth, while it is shown.
/// </summary>
public class SpellRangeIndicator : MonoBehaviour
{
    private void OnEnable()
    {
        Follow();
    }

    private void Update()
    {
        Follow();
    }

    private void Follow()
    {
        Vector3 point = Cursor.position;
        transform.position = new Vector3(point.x, point.y, transform.position.z);
    }
}

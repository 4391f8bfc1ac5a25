/*
 * On each enable, records world position and local scale and moves under the configured parent.
 * Each LateUpdate then pins those values, so the new parent's movement does not shift it.
 */
using UnityEngine;

public class ReparentOnStart : MonoBehaviour
{
    [SerializeField] private Transform parent;

    Vector3 position = Vector3.zero;
    Vector3 scale = Vector3.zero;

    private void OnEnable()
    {
        position = transform.position;
        scale = transform.localScale;
        transform.SetParent(parent);
    }

    public void LateUpdate()
    {
        transform.position = position;
        transform.localScale = scale;
    }
}

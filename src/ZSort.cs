/*
 * Each LateUpdate, in edit mode too, sets z from x and y. With the defaults, x 10 and y 2 give z =
 * -0.01 + 0.2 = 0.19, so objects higher up or further left get a larger z.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ZSort : MonoBehaviour {

    [SerializeField] private float xMultiplier = -0.001f;
    [SerializeField] private float yMultiplier = 0.1f;
    private Vector3 position = Vector3.zero;

    private void LateUpdate() {
        position.Set(
            transform.position.x,
            transform.position.y,
            transform.position.x * xMultiplier + transform.position.y * yMultiplier);
        transform.position = position;
    }
}

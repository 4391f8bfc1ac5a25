/*
 * Spins the object around z at rotationSpeed degrees per second in scaled time. It resets rotation
 * when the quaternion's raw z component drops below lowerVal.
 */
using UnityEngine;

public class RotateCycle : MonoBehaviour
{
    [SerializeField] private float rotationSpeed = 100f;
    [SerializeField] private float lowerVal = -1;
    [SerializeField] private float upperVal = 1;

    private void Update()
    {
        transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);

        if (transform.rotation.z < lowerVal)
        {
            transform.rotation = new Quaternion(0, 0, upperVal, 1);
        }
    }
}

/*
 * Moves the object along a simple ballistic arc. It restores the starting velocity and
 * acceleration on every enable, so each reuse replays the same arc.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpFallScript : MonoBehaviour
{
    [SerializeField]
    Vector3 velocity, acceleration;

    //caching
    Vector3 initialVelocity, initialAcceleration;

    void Awake()
    {
        initialVelocity = velocity;
        initialAcceleration = acceleration;
    }

    void OnEnable()
    {
        velocity = initialVelocity;
        acceleration = initialAcceleration;
    }

    void Update()
    {
        transform.position += velocity * Time.deltaTime;
        velocity += acceleration * Time.deltaTime;
    }
}

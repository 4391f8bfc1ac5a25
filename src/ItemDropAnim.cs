/*
 * Plays a drop animation each time the item is enabled. The item rises floatDistance above the
 * rest position saved in Awake, falls back, and spins a set number of turns meanwhile. Its
 * collider stays off until the item lands.
 */
using System.Collections;
using UnityEngine;

public class ItemDropAnim : MonoBehaviour
{
    [SerializeField] private float floatTime = 0.25f;
    [SerializeField] private float oscillations = 3f;
    [SerializeField] private float floatDistance = 1f;
    [SerializeField] private float fallTime = 0.25f;
    [SerializeField] private float floatExponent = 1.5f;
    [SerializeField] private float fallExponent = 0.5f;
    [SerializeField] private BoxCollider2D box = null;

    private Vector3 position = Vector3.zero;

    private void Awake()
    {
        position = transform.localPosition;    
    }

    private IEnumerator DoPositionAnim()
    {
        box.enabled = false;

        float timer = 0f;
        // This local copy shadows the field; the field keeps the rest position so that every
        // replay starts from the same spot.
        Vector3 position = this.position;
        Vector3 targetPosition = (this.position + Vector3.up * floatDistance);

        while (timer < floatTime)
        {
            timer += Time.deltaTime;
            // Lerp clamps its t, so overshooting the time on the last frame still lands exactly on
            // the target.
            transform.localPosition = Vector3.Lerp(position, targetPosition, Mathf.Pow(timer / floatTime, floatExponent));
            yield return null;
        }

        timer = 0f;
        position = transform.localPosition;
        targetPosition = this.position;

        while (timer < fallTime)
        {
            timer += Time.deltaTime;
            // The default fallExponent of 0.5 makes the fall start fast and slow down near the
            // ground.
            transform.localPosition = Vector3.Lerp(position, targetPosition, Mathf.Pow(timer / fallTime, fallExponent));
            yield return null;
        }

        box.enabled = true;
    }

    private IEnumerator DoRotationAnim()
    {
        float timer = 0f;
        float time = floatTime + fallTime;
        // Degrees per second; for example, 3 turns over 0.5 s is 2160.
        float speed = oscillations * 360f / time;

        while (timer < time)
        {
            timer += Time.deltaTime;
            transform.rotation *= Quaternion.Euler(Vector3.forward * speed * Time.deltaTime);
            yield return null;
        }

        // Ends upright, whatever angle the last frame reached.
        transform.rotation = Quaternion.identity;
    }

    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(DoPositionAnim());
        StartCoroutine(DoRotationAnim());
    }
}

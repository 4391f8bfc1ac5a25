/*
 * Flies a purchase icon in two coroutine phases. First it is pushed in a random direction at
 * initialForce, slowing by a random deceleration for timeBeforeTravel seconds. Then it eases from
 * wherever it stopped to the end position over travelTime and destroys itself. Both phases use
 * unscaled time, so they run while the game is paused.
 */
using System.Collections;
using UnityEngine;

public class PurchaseAnimScript : MonoBehaviour
{
    [SerializeField] private float initialForce = 200f;
    [SerializeField] private float minDeceleration = 600;
    [SerializeField] private float maxDeceleration = 800f;
    [SerializeField] private float timeBeforeTravel = 0.25f;
    [SerializeField] private float travelTime = 1f;

    private IEnumerator InitialForce(Vector3 startPosition, Vector3 direction, Vector3 endPosition)
    {
        float timer = 0;
        float velocity = initialForce;
        // Stored negative so adding it slows the push, e.g. 200 with -700 over 0.25 s ends near
        // 25, still moving the same way.
        float deceleration = -Random.Range(minDeceleration, maxDeceleration);
        while (timer < timeBeforeTravel)
        {
            timer += Time.unscaledDeltaTime;
            transform.position += direction * velocity * Time.unscaledDeltaTime;
            velocity += deceleration * Time.unscaledDeltaTime;
            yield return null;
        }
        StartCoroutine(Travel(endPosition));
    }

    private IEnumerator Travel(Vector3 endPosition)
    {
        float timer = 0;
        // Starts from where the push phase left the icon, not from the original start position.
        Vector3 startPosition = transform.position;
        while (timer < travelTime)
        {
            timer += Time.unscaledDeltaTime;
            transform.position = Vector3.Lerp(startPosition, endPosition, Mathf.SmoothStep(0, 1, timer / travelTime));
            yield return null;
        }
        Destroy(gameObject);
    }

    public void OnAnim(Vector3 startPosition, Vector3 endPosition)
    {
        // Drawn in a square, then normalized so the push speed does not depend on the direction
        // drawn.
        Vector2 randomDirection = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        StartCoroutine(InitialForce(startPosition, randomDirection.normalized, endPosition));
    }
}

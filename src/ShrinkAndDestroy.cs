using System.Collections;
using UnityEngine;

/// <summary>
/// Shrinks the object away and deactivates it; it comes back at full size when activated again.
/// </summary>
public class ShrinkAndDestroy : MonoBehaviour
{
    [SerializeField] private float shrinkTime = 0.5f;

    private Vector3 scale;

    private void Awake()
    {
        scale = transform.localScale;
    }

    private void OnEnable()
    {
        transform.localScale = scale;
    }

    public void StartShrinkAndDestroy()
    {
        StopAllCoroutines();
        StartCoroutine(Shrink());
    }

    private IEnumerator Shrink()
    {
        float timer = 0f;
        while (timer < shrinkTime)
        {
            transform.localScale = scale * (1f - timer / shrinkTime);
            timer += Time.deltaTime;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}

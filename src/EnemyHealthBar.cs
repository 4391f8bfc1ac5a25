/*
 * An enemy health bar that is pooled: SetSpecifications places and sizes it, SetFill sets the
 * image fill fraction, and Destroy returns it to its pool.
 */
using UnityEngine.UI;
using UnityEngine;

public class EnemyHealthBar : FosterChild
{
    [SerializeField] RectTransform rect;
    [SerializeField] Image barFill;

    PooledObject pool;

    private void Start()
    {
        pool = GetComponent<PooledObject>();
    }

    public void Destroy()
    {
        // Destroy can be called before Start has run, so the pool component is fetched on demand;
        // the comparison uses Unity's object-to-bool check.
        if(pool == false)
        {
            pool = GetComponent<PooledObject>();
        }
        pool.Destroy();
    }

    public void SetSpecifications(Vector3 offset, Vector2 dimensions)
    {
        SetOffset(offset);
        rect.sizeDelta = dimensions;
    }

    public void SetFill(float fillAmount)
    {
        barFill.fillAmount = fillAmount;
    }
}

/*
 * An enemy shot that moves left at shotSpeed units per second, whatever the frame rate. On
 * touching the Base it deals damage, makes a spark at the base's x at its own height, and returns
 * to its pool. Damage is public and hidden from the inspector, so code has to assign it.
 */
using UnityEngine;

public class EnemyProjectile : MonoBehaviour
{
    [SerializeField] float shotSpeed = 10f;
    [HideInInspector] public float damage;

    PooledObject pool;

    private void Start()
    {
        pool = GetComponent<PooledObject>();
    }

    private void Update()
    {
        transform.position += Vector3.left * (shotSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Base"))
        {
            Base.TakeDamage(damage);
            ParticlesManager.GenerateSpark(Vector2.right * Base.xPos + Vector2.up * transform.position.y);
            pool.Destroy();
        }
    }
}

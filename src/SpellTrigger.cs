/*
 * Base for spell hit areas: an entering collider tagged Enemy is passed to OnHitEnemy, which
 * subclasses override. DamageEnemy applies spell damage and shows a damage number when the enemy
 * accepts the hit.
 */
using UnityEngine;

public class SpellTrigger : MonoBehaviour
{
    [SerializeField] private SpellStatsheet spell;
    [SerializeField] public float damage;
    [SerializeField] protected Color damageColor;
    private static string enemyTag = "Enemy";

    protected virtual void OnHitEnemy(EnemyBase enemy) { }

    protected virtual bool DamageEnemy(EnemyBase enemy, float damage)
    {
        if (enemy.OnSpellHit(damage))
        {
            WorldCanvas.AddDamageText(enemy.GetCenterPosition(), (int)damage, damageColor);
            return true;
        }
        return false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(enemyTag))
        {
            OnHitEnemy(other.GetComponent<EnemyBase>());
        }
    }

    public virtual void SetStats(SpellStatsheet stats)
    {
        // A damage stat of 1.5 with a base damage of 20 gives 30.
        damage = stats.GetStat("damage") * stats.baseDamage;
    }

    public void SetDamage(float damage)
    {
        this.damage = damage;
    }
}

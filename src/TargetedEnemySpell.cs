/*
 * Spell effect that follows one enemy. SetTarget stores the enemy and the damage, and every frame
 * the effect moves to the enemy's position plus its BoxCollider2D offset while keeping its own z.
 * OnSpell applies the damage and shows a damage number only when the hit registers.
 */
using UnityEngine;

public class TargetedEnemySpell : MonoBehaviour {
    [SerializeField] private Color damageColor;

    private Vector3 position;
    private Vector3 offset;

    private EnemyBase target;
    private float damage;

    public void SetTarget(EnemyBase target, float damage) {
        this.target = target;
        this.damage = damage;
        offset = target.GetComponent<BoxCollider2D>().offset;
        SetPositionToTarget();
    }

    public void OnSpell() {
        if(target.OnProjectileHit(damage)) {
            WorldCanvas.AddDamageText(transform.position, (int)damage, damageColor);
        }
    }

    private void SetPositionToTarget() {
        position.Set(
            target.transform.position.x +offset.x,
            target.transform.position.y + offset.y,
            transform.position.z);
        transform.position = position;
    }

    private void Update() {
        SetPositionToTarget();
    }
}

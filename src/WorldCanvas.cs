/*
 * Static access point for world-space UI. At Awake the instance adds object pools to its layers
 * for gold, crate and damage text and for enemy health bars. The static Add methods take clones
 * from these pools. Each text clone is moved to last sibling so it draws above earlier ones, and
 * count goes up once for every text spawned.
 */
using UnityEngine;

public class WorldCanvas : MonoBehaviour {
    private static WorldCanvas instance;

    [SerializeField] private GameObject pickupLayer;

    [SerializeField] private GameObject goldText;
    private ObjectPool goldTextPool;

    [SerializeField] private GameObject crateText;
    private ObjectPool crateTextPool;

    [SerializeField] private GameObject damageLayer;
    [SerializeField] private GameObject damageText;
    private ObjectPool damageTextPool;

    [SerializeField] private GameObject hpLayer;
    [SerializeField] private GameObject enemyHPBar;
    private ObjectPool enemyHPPool;

    public static int count = 0;
    private static Vector2 position = Vector3.zero;
    
    private void Awake() {
        instance = this;

        // Gold and crate use two separate ObjectPool components added to the same pickupLayer
        // object.
        goldTextPool = pickupLayer.AddComponent<ObjectPool>();
        goldTextPool.SetPrefab(goldText);
        
        crateTextPool = pickupLayer.AddComponent<ObjectPool>();
        crateTextPool.SetPrefab(crateText);

        damageTextPool = damageLayer.AddComponent<ObjectPool>();
        damageTextPool.SetPrefab(damageText);

        enemyHPPool = hpLayer.AddComponent<ObjectPool>();
        enemyHPPool.SetPrefab(enemyHPBar);
    }

    public static void AddDamageText(Vector3 position, int damage, Color color) {
        // The static field is a Vector2, so the z of the given position is dropped before the pool
        // receives it.
        WorldCanvas.position = position;
        var clone = instance.damageTextPool.Instantiate(WorldCanvas.position, Quaternion.identity);
        // The number shown is at least 1, so zero or negative damage displays as "1".
        clone.GetComponent<TMPro.TextMeshProUGUI>().text = Mathf.Max(1, damage).ToString();
        clone.GetComponent<TMPro.TextMeshProUGUI>().color = color;
        clone.transform.SetAsLastSibling();
        count++;
    }

    public static void AddGoldText(Vector3 position, int gold) {
        WorldCanvas.position = position;
        var clone = instance.goldTextPool.Instantiate(WorldCanvas.position, Quaternion.identity);
        clone.GetComponent<TMPro.TextMeshProUGUI>().text = "+" + gold.ToString();
        clone.transform.SetAsLastSibling();
        count++;
    }

    public static void AddCrateText(Vector3 position, int crate) {
        WorldCanvas.position = position;
        var clone = instance.crateTextPool.Instantiate(WorldCanvas.position, Quaternion.identity);
        clone.GetComponent<TMPro.TextMeshProUGUI>().text = "+" + crate.ToString();
        clone.transform.SetAsLastSibling();
        count++;
    }

    public static EnemyHealthBar AddEnemyHPBar(EnemyBase enemy, Vector3 offset, Vector3 dimensions) {
        // The bar spawns at the enemy's position, then gets the enemy's transform as parent along
        // with its offset and dimensions.
        var clone = instance.enemyHPPool.Instantiate(enemy.transform.position,  Quaternion.identity);
        var bar = clone.GetComponent<EnemyHealthBar>();
        bar.SetParent(enemy.transform);
        bar.SetSpecifications(offset, dimensions);
        return bar;
    }
}

/*
 * Static spawner that instantiates spell prefabs under the instance set at Awake and returns their
 * Spell component.
 */
using UnityEngine;

public class SpellManager : MonoBehaviour {
    private static SpellManager instance;

    private void Awake() {
        instance = this;
    }

    public static Spell AddSpell(GameObject spellPrefab) {
        return Instantiate(spellPrefab, instance.transform).GetComponent<Spell>();
    }
}

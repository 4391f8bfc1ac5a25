/*
 * Updates lock visuals for fifteen spells, taken as five groups of three, by comparing each
 * spell's unlock stage with the current stage.
 */
using UnityEngine;

public class SpellLockManager : MonoBehaviour {
    [SerializeField] private LockVisual[] ascendingList = new LockVisual[1];
    [SerializeField] private SpellDirectory directory;

    public void UpdateLocks() {
        bool alert = true;
        // Spells are visited by column: i is the offset inside a group and j steps by 3, so spells
        // i, i+3 … i+12 map to visuals 0–4 through j/3. After the first locked spell, alert is
        // false, and the outer loop stops once that column is done.
        for (int i = 0; alert && i < 3; i++) {
            for (int j = i; j < 15; j += 3) {
                int stage = directory.Get(j).content.stageUnlock;
                if (GameData.resource.data.stage >= stage) {
                    ascendingList[(int)(j / 3f) % 5].SetDays(0, alert);
                    continue;
                } else {
                    ascendingList[(int)(j / 3f) % 5].SetDays(stage, alert);
                    alert = false;
                }
            }
        }
    }
}

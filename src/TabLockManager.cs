/*
 * Walks the tab lock visuals in order and compares each tab's unlock day with the highest stage
 * ever reached. Unlocked tabs show zero, and alert stays true up to and including the first tab
 * that is still locked.
 */
using UnityEngine;

public class TabLockManager : MonoBehaviour {
    [SerializeField] private TabLockVisual[] ascendingList = new TabLockVisual[1];

    public void UpdateLocks() {
        bool alert = true;
        for (int i = 0; i < ascendingList.Length; i++) {
            int stage = ascendingList[i].tab.GetDayUnlocked();
            if (GameData.statistic.data.maxStage >= stage) {
                ascendingList[i].SetDays(0, alert);
                continue;
            } else {
                ascendingList[i].SetDays(stage, alert);
                alert = false;
            }
        }
    }
}

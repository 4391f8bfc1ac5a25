/*
 * Walks the stat lock visuals in order and compares the current stage with each stat's dayUnlock.
 * Unlocked stats show zero, and alert stays true up to and including the first stat that is still
 * locked.
 */
using UnityEngine;

public class StatLockManager : MonoBehaviour {
    [SerializeField] private StatLockVisual[] ascendingList = new StatLockVisual[1];
    [SerializeField] private StatDirectory directory;
    
    public void UpdateLocks() {
        bool alert = true;
        for (int i = 0; i < ascendingList.Length; i++) {
            int stage = directory.Get(ascendingList[i].id).content.dayUnlock;
            if(GameData.resource.data.stage >= stage) {
                ascendingList[i].SetDays(0, alert);
                continue;
            } else {
                ascendingList[i].SetDays(stage, alert);
                alert = false;
            }
        }
    }
}

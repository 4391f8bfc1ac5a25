/*
 * Lists a spell's stat changes in a fixed pool of rows. Awake creates maxSlots hidden rows stacked
 * downward. SetUpgrades fills one row per stat with the current and next-level values, and
 * SetUnlocks fills them with the level-1 value only. Rows past the stat count are hidden, and
 * stats past maxSlots are not shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpellUpgradeList : MonoBehaviour
{
    [SerializeField]
    private int maxSlots = 6; // Max upgrade slots
    private List<SpellUpgradeUI> upgradeUI = new List<SpellUpgradeUI>();
    [SerializeField]
    private GameObject SpellUpgradePrefab;
    [SerializeField]
    private float advance = 38f;

    void Awake()
    {
        for (int i = 0; i < maxSlots; i++)
        {
            GameObject spawnedUpgrade = Instantiate(SpellUpgradePrefab);

            // Row i sits at y = -i × advance. With the default of 38, row 3 is at -114, and
            // SetParent with false keeps this as the local position.
            spawnedUpgrade.transform.localPosition = new Vector3(0f, i * -advance, 0);
            spawnedUpgrade.transform.SetParent(gameObject.transform, false);
            spawnedUpgrade.SetActive(false);
            upgradeUI.Add(spawnedUpgrade.GetComponent<SpellUpgradeUI>());
        }
    }

    /// <summary>
    /// The level argument only selects the next level (level + 1) for the after value. The before
    /// value uses GetString() with no level.
    /// </summary>
    public void SetUpgrades(List<UpgradableAttribute> statList, int level)
    {
        string name, before, after;
        for (int i = 0; i < maxSlots; i++)
        {
            if (i < statList.Count)
            {
                name = statList[i].statName;
                before = statList[i].statValue.GetString();
                after = statList[i].statValue.GetString(level + 1);
                upgradeUI[i].gameObject.SetActive(true);
                upgradeUI[i].SetUpgrade(name, before, after);
            }
            else
                upgradeUI[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Used for a spell that is not unlocked yet, where only the level-1 value is shown and there
    /// is no arrow.
    /// </summary>
    public void SetUnlocks(List<UpgradableAttribute> statList)
    {
        string name, stat;
        for (int i = 0; i < maxSlots; i++)
        {
            if (i < statList.Count)
            {
                name = statList[i].statName;
                stat = statList[i].statValue.GetString(1);
                upgradeUI[i].gameObject.SetActive(true);
                upgradeUI[i].SetUnlock(name, stat);
            }
            else
                upgradeUI[i].gameObject.SetActive(false);
        }
    }
}

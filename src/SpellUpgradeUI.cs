/*
 * Renders one stat row, either as an upgrade with a before value, an arrow and an after value, or
 * as an unlock with a single value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellUpgradeUI : MonoBehaviour
{
    [SerializeField]
    private Text upgradeName, upgradeBefore, upgradeAfter;
    [SerializeField]
    private GameObject arrow;

    public void SetUpgrade(string name, string before, string after)
    {
        upgradeName.text = name + ":";
        upgradeBefore.text = before;
        arrow.SetActive(true);
        upgradeAfter.text = after;
    }

    public void SetUnlock(string name, string stat)
    {
        upgradeName.text = name + ":";
        upgradeBefore.text = stat;
        arrow.SetActive(false);
        // Clears the after text, so an upgrade shown earlier in this reused row does not remain
        // visible.
        upgradeAfter.text = null;
    }
}

/*
 * Shows one player stat in the stats tab. UpdateUI stores the level, shows or hides the level
 * badge and animates it when the level changes, and writes the current and next-level values. The
 * cost, cap and unlock stage come from the assigned StatContent, and the upgrade button gets its
 * click handler and enabled state through this component.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class StatUI : MonoBehaviour
{
    [SerializeField]
    private StatContent content;
    [SerializeField]
    private GameObject arrowGo;
    [SerializeField]
    private TextMeshProUGUI valueText, nextValueText;
    [SerializeField]
    private GameObject levelGo;
    [SerializeField]
    private TextMeshProUGUI levelText;
    [SerializeField]
    private LerpComponent levelLerp;
    [SerializeField]
    private StatUpgradeButton upgradeButton;


    public STAT id { get { return content.id; } }
    /// <summary>
    /// Starts at -1, which is never a real level, so the first UpdateUI always runs the badge
    /// logic, even for level 0.
    /// </summary>
    private int level = -1;

    public bool IsMaxed()
    {
        // A cap of 0 or less means the stat has no level limit.
        return content.cap > 0 && level >= content.cap;
    }

    public bool IsUnlocked()
    {
        return GameData.resource.data.stage >= content.dayUnlock;
    }

    public int GetCost()
    {
        return (int)content.cost.GetValue(level);
    }

    public string GetValueText()
    {
        return valueText.text;
    }

    public void UpdateUI(int level)
    {
        // The badge is updated and animated only when the level actually changes, so repeated
        // refreshes do not replay the animation.
        if (this.level != level)
        {
            this.level = level;

            if (level > 0)
            {
                if (!levelGo.activeInHierarchy)
                    levelGo.SetActive(true);

                levelText.text = level.ToString();
                levelLerp.OnLerp();
            }
            else
            {
                if (levelGo.activeInHierarchy)
                    levelGo.SetActive(false);

                levelText.text = string.Empty;
            }
        }

        valueText.text = content.GetString(GameData.GetPlayerStat(id, level));
        nextValueText.text = content.GetString(GameData.GetPlayerStat(id, level + 1));

        // Toggles the arrow only when it is in the wrong state. The arrow is visible while not
        // maxed and hidden at the cap.
        if(arrowGo.activeInHierarchy == IsMaxed())
            arrowGo.SetActive(!IsMaxed());
    }

    public void UpdateUpgradeButton()
    {
        upgradeButton.UpdateButton(this);
    }

    public void SetOnUpgrade(UnityAction<STAT> OnClick)
    {
        upgradeButton.SetOnUpgrade(id, OnClick);
    }
}

/*
 * Shows one hero's details. SetHero sets the name, its rarity gradient and the preview animation,
 * and then calls UpdateHero, which fills in the text that depends on the level: level, damage,
 * cooldown, DPS and a description with its stat values filled in.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class HeroInfoPanel : MonoBehaviour
{
    [SerializeField] private CanvasEvents canvasEvent;
    [SerializeField] private Animator previewAnim;
    [SerializeField] private TMP_ColorGradient[] gradient = new TMP_ColorGradient[5];
    [SerializeField] private TextMeshProUGUI nameText;
    [SerializeField] private TextMeshProUGUI levelText;
    [SerializeField] private TextMeshProUGUI damageText;
    [SerializeField] private TextMeshProUGUI firerateText;
    [SerializeField] private TextMeshProUGUI dpsText;
    [SerializeField] private TextMeshProUGUI descriptionText;

    /// <summary>
    /// Replaces each "&lt;statCodeName&gt;" token in input with that stat's value at the given
    /// level, coloured yellow. Example: with a stat code named damage, the text "&lt;damage&gt;"
    /// becomes that damage value in yellow. Tokens with no matching attribute are left as they are.
    /// </summary>
    private string ParseDescription(string input, List<UpgradableAttribute> statList, int level)
    {
        string result = input;
        foreach (UpgradableAttribute attribute in statList)
        {
            string key = "<" + attribute.statCodeName + ">";
            string value = "<color=yellow>" + attribute.statValue.GetString(level) + "</color>";
            
            result = result.Replace(key, value);
        }

        return result;
    }

    public void SetHero(HeroContent hero, int level)
    {
        // enable canvas event
        canvasEvent.Enable();
        
        // Set name
        nameText.text = hero.name;
        // The gradient array is indexed by the rarity enum value.
        nameText.colorGradientPreset = gradient[(int)hero.rarity];

        UpdateHero(hero, level);
        
        // Hero preview
        previewAnim.SetInteger("ID", hero.id);
    }

    public void UpdateHero(HeroContent hero, int level)
    {
        levelText.text = "Lv." + level;
        damageText.text = hero.GetString("damage", level);
        firerateText.text = hero.GetString("cooldown", level);
        // DPS is damage divided by cooldown. Example: damage 2 with cooldown 0.5 gives "x4.00/s".
        dpsText.text = "x" + (hero.GetStat("damage", level) * (1f / hero.GetStat("cooldown", level))).ToString("F2") + "/s";
        
        descriptionText.text = ParseDescription(hero.description, hero.statList, level);
        descriptionText.colorGradientPreset = gradient[(int)hero.rarity];
    }
}

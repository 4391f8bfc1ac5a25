/*
 * Store entry that buys one hero of a set rarity with rubies. SetContent fills in the cost, name
 * and colors, and Set supplies the tab and the reveal animation. A purchase draws a hero from the
 * pool, queues its summon and plays the reveal.
 */
using System;
using TMPro;
using UnityEngine;

public class HeroPurchase : StorePurchase
{
    [SerializeField] private ColorPreset[] preset = new ColorPreset[5];
    [SerializeField] private HeroPool heroPool = null;
    [SerializeField] private TextMeshProUGUI rarityText = null;
    private RARITY rarity;
    private HeroRevealAnim anim = null;
    private HelperTab tab = null;

    public void SetContent(RarityPurchaseContent content)
    {
        SetCost(content.cost);
        rarity = content.rarity;
        rarityText.text = Rarity.GetName(rarity);
        // Both preset lookups use the rarity's integer value as the index, so preset needs an
        // entry at that position.
        rarityText.colorGradientPreset = preset[(int)rarity].gradient;
        iconImage.color = preset[(int)rarity].color;
    }

    public void Set(HelperTab tab, HeroRevealAnim anim)
    {
        this.tab = tab;
        this.anim = anim;
    }

    /// <summary>
    /// Any rarity without a case here gets an empty string.
    /// </summary>
    protected override string GetValueString()
    {
        switch (rarity)
        {
            case RARITY.Common:
                return "<color=#c8c8c8><b>COMMON Hero</b></color>";
            case RARITY.Rare:
                return "<color=#00c8ff><b>RARE Hero</b></color>";
            case RARITY.Epic:
                return "<color=#ff00ff><b>EPIC Hero</b></color>";
            case RARITY.Legendary:
                return "<color=#ffc800><b>LEGENDARY Hero</b></color>";
            default:
                return String.Empty;
        }
    }

    protected override void OnPurchase()
    {
        // With too few rubies, nothing happens.
        if (GameData.resource.data.ruby >= cost)
        {
            Shop.SpendRuby(cost);
            GameData.resource.Save();

            // Reseeds Unity's random generator from the clock ticks, cast to int, before the pool
            // draw.
            UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);

            // Set must have run before this point, since tab and anim are used here.
            int id = heroPool.GetFromPool(rarity);
            tab.QueueSummon(id);
            anim.SetRevealCount(1);
            anim.SetHero(0, GameData.GetHeroDirectory().Get(id).content.GetComponent<HeroContent>());
            anim.OnAnimBegin(true);
        }
    }

    [System.Serializable]
    private struct ColorPreset
    {
        public Color color;
        public TMP_ColorGradient gradient;
    }
}

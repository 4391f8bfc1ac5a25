/*
 * A store offer that sells one random weapon of a chosen rarity for rubies. SetContent sets the
 * cost and rarity and colours the offer to match. Set and SetConfirmationPopup give it the weapon
 * tab, the reveal animation and the popup; Purchase and OnPurchase use all three. With a full
 * inventory, Purchase shows the tab's offer of more slots instead of buying.
 */
using System;
using TMPro;
using UnityEngine;

public class WeaponPurchase : StorePurchase
{
    [SerializeField] private ColorPreset[] preset = new ColorPreset[5];
    [SerializeField] private WeaponPool weaponPool = null;
    [SerializeField] private TextMeshProUGUI rarityText = null;
    private RARITY rarity;
    private WeaponRevealAnim anim = null;
    private WeaponTab tab = null;
    private ConfirmationPopup confirmationPopup = null;

    public void SetContent(RarityPurchaseContent content)
    {
        SetCost(content.cost);
        rarity = content.rarity;
        rarityText.text = Rarity.GetName(rarity);
        // The rarity's enum value indexes the presets, so every rarity value must be below the
        // array's length of five.
        rarityText.colorGradientPreset = preset[(int)rarity].gradient;
        iconImage.color = preset[(int)rarity].color;
    }

    public void Set(WeaponTab tab, WeaponRevealAnim anim)
    {
        this.tab = tab;
        this.anim = anim;
    }

    public void SetConfirmationPopup(ConfirmationPopup confirmationPopup)
    {
        this.confirmationPopup = confirmationPopup;
    }

    protected override string GetValueString()
    {
        switch (rarity)
        {
            case RARITY.Common:
                return "<color=#c8c8c8><b>COMMON Weapon</b></color>";
            case RARITY.Rare:
                return "<color=#00c8ff><b>RARE Weapon</b></color>";
            case RARITY.Epic:
                return "<color=#ff00ff><b>EPIC Weapon</b></color>";
            case RARITY.Legendary:
                return "<color=#ffc800><b>LEGENDARY Weapon</b></color>";
            default:
                return String.Empty;
        }
    }

    /// <summary>
    /// A full inventory offers more slots instead of the purchase.
    /// </summary>
    public override void Purchase()
    {
        if (tab.IsFull())
        {
            tab.OnInventoryFull(confirmationPopup);
        }
        else
        {
            base.Purchase();
        }
    }

    protected override void OnPurchase()
    {
        // Without enough rubies nothing is spent and no weapon is drawn.
        if (GameData.resource.data.ruby >= cost)
        {
            Shop.SpendRuby(cost);
            GameData.resource.Save();

            UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);

            // AddWeapon saves at once, and a duplicate raises the owned copy's level. The returned
            // data can then be above level 1, and the reveal shows it as a level up.
            WeaponData data = tab.AddWeapon(weaponPool.GetFromPool(rarity));
            anim.SetWeapon(GameDirectory.weapon.Get(data.id), data);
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

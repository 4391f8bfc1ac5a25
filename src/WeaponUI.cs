using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One weapon row of the weapon tab; slot is the weapon's index in WeaponsData.weaponList.
/// </summary>
public class WeaponUI : MonoBehaviour
{
    public RARITY rarity;
    public WeaponData data;
    [SerializeField] private Image image;
    [SerializeField] private Sprite[] spriteUI = new Sprite[5];

    [SerializeField] private Image weaponIcon;
    [SerializeField] private TextMeshProUGUI weaponName;
    [SerializeField] private TextMeshProUGUI weaponLevel;
    [SerializeField] private TextMeshProUGUI weaponStats;

    [SerializeField] private GameObject weaponNew;
    [SerializeField] private GameObject weaponEquipped;
    [SerializeField] private GameObject weaponSelected;

    private int slot;

    /// <summary>
    /// The click reports the slot the row holds at the time of the click.
    /// </summary>
    public void SetOnClick(UnityAction<int> onClick)
    {
        GetComponent<Button>().onClick.AddListener(() => onClick(slot));
    }

    public void SetWeapon(int slot, WeaponContent content, WeaponData data)
    {
        this.slot = slot;
        this.data = data;
        rarity = content.rarity;
        // The rarity value indexes the background sprites.
        image.sprite = spriteUI[(int)rarity];
        weaponIcon.sprite = content.icon;
        weaponName.text = content.weaponName;
        weaponLevel.text = "<size=70%>Lv</size> " + data.level;
        weaponStats.text = content.GetStatListString(data.level, "\n");
    }

    public void SetWeaponNew(bool isNew)
    {
        weaponNew.SetActive(isNew);
    }

    public void SetEquipped(bool equipped)
    {
        weaponEquipped.SetActive(equipped);
    }

    public void SetSelected(bool selected)
    {
        weaponSelected.SetActive(selected);
    }

    public int GetSlot()
    {
        return slot;
    }

    public void SetSlot(int slot)
    {
        this.slot = slot;
    }

    public string GetWeaponName()
    {
        return weaponName.text;
    }

    /// <summary>
    /// The player's damage times fire rate (shots per second) with this weapon equipped instead.
    /// </summary>
    public float GetWeaponDPS()
    {
        float damage = (GameData.GetRawPlayerStat(STAT.Damage) + (int)GameData.GetWeaponStat(data, "damage")) * GameData.GetSkillStat(SKILL.Damage);
        float fireRate = GameData.GetRawPlayerStat(STAT.FireRate) + GameData.GetSkillStat(SKILL.Firerate) + GameData.GetWeaponStat(data, "firerate");
        return damage * fireRate;
    }
}

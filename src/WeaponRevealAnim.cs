using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shows the weapon a crate or a store offer gave; closing it adds the new rows to the weapon tab.
/// </summary>
public class WeaponRevealAnim : UnlockAnim
{
    [SerializeField]
    private WeaponTab tab;

    [SerializeField]
    private TMP_ColorGradient[] gradient = new TMP_ColorGradient[5];
    [SerializeField]
    private LerpComponent textLerp;
    [SerializeField]
    private Animator explosionAnim;
    [SerializeField]
    private GameObject iconGo;
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private TextMeshProUGUI headerText;
    [SerializeField]
    private TextMeshProUGUI weaponNameText;
    [SerializeField]
    private TextMeshProUGUI weaponStatsText;

    [SerializeField]
    private AudioSourceComponent audioSource;

    /// <summary>
    /// A weapon found again comes back with its raised level, so above level 1 it is a level up.
    /// </summary>
    public void SetWeapon(WeaponContent weapon, WeaponData data)
    {
        iconImage.sprite = weapon.icon;
        headerText.text = data.level > 1 ? "LEVEL UP" : "NEW WEAPON";
        // The rarity value indexes the gradient array, which holds five entries.
        headerText.colorGradientPreset = gradient[(int)weapon.rarity];
        weaponNameText.text = weapon.weaponName;
        weaponNameText.colorGradientPreset = gradient[(int)weapon.rarity];
        weaponStatsText.text = weapon.GetStatListString(data.level, "\n");
    }

    /// <summary>
    /// Resets the texts and hides the icon and explosion, so each reveal replays from the same
    /// state.
    /// </summary>
    public void OnWeaponRevealAnimBegin()
    {
        textLerp.SetLerpBegin(1);
        iconGo.SetActive(false);
        explosionAnim.gameObject.SetActive(false);
    }

    protected override void BeginAnim()
    {
        textLerp.OnLerp();
        iconGo.SetActive(true);
        explosionAnim.gameObject.SetActive(true);
        audioSource.Play();
    }

    public override void OnClose()
    {
        base.OnClose();
        tab.UpdateWeaponList();
    }
}

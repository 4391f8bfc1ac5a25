/*
 * One card in the hero list. SetHero stores the hero's content and data and fills in the name, the
 * rarity frame, the icon and the trait icons. The stat getters read the content at data.level, and
 * UpdateHero redraws the level, the stats and the "new" marker from them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class HeroUI : MonoBehaviour, IPointerDownHandler
{
    public int id = -1;
    public RARITY rarity;
    public HeroData data;
    [SerializeField] private Image image;
    [SerializeField] private Sprite[] spriteUI = new Sprite[5];
    
    [SerializeField] private Image heroIcon;
    [SerializeField] private TextMeshProUGUI heroName;
    [SerializeField] private TextMeshProUGUI heroLevel;

    [SerializeField] private TextMeshProUGUI heroDamageText;
    [SerializeField] private TextMeshProUGUI heroFirerateText;

    [SerializeField] private GameObject heroNew;
    [SerializeField] private GameObject heroEquipped;
    
    [SerializeField] private GameObject[] traitIcon = new GameObject[4];

    private HeroContent hero;
    
    private UnityEngine.Events.UnityAction<PointerEventData> PointerDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (PointerDown != null)
        {
            PointerDown(eventData);
        }
    }

    public void CreateEventTriggers(UnityEngine.Events.UnityAction OnClick, UnityEngine.Events.UnityAction<PointerEventData> OnHeroDown)
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        PointerDown = OnHeroDown;
    }

    public string GetHeroName()
    {
        return heroName.text;
    }

    public void SetHeroNew(bool isNew)
    {
        heroNew.SetActive(isNew);
    }

    public void SetEquipped(bool equipped)
    {
        heroEquipped.SetActive(equipped);
    }

    public float GetHeroDamage()
    {
        return hero.GetStat("damage", data.level);
    }

    /// <summary>
    /// Fire rate is the inverse of cooldown; a cooldown of 0.5 s gives 2 shots per second.
    /// </summary>
    public float GetHeroFirerate()
    {
        return 1f/hero.GetStat("cooldown", data.level);
    }

    public float GetHeroAttackCooldown()
    {
        return hero.GetStat("cooldown", data.level);
    }

    public float GetHeroDPS()
    {
        // Example: damage 3 with a cooldown of 0.5 s gives 3 × 2 = 6.
        return GetHeroDamage() * GetHeroFirerate();
    }
    
    public void SetHero(HeroContent hero, HeroData data)
    {
        this.id = hero.id;
        rarity = hero.rarity;
        // The frame sprite is indexed by the rarity enum value.
        image.sprite = spriteUI[(int)rarity];
        
        SetEquipped(false);

        heroName.text = hero.name;
        
        this.hero = hero;
        this.data = data;
        UpdateHero();
        
        heroIcon.sprite = hero.GetComponent<Image>().sprite;

        // Every trait icon is hidden first, so only the traits of the current hero stay visible.
        foreach (GameObject go in traitIcon)
        {
            go.SetActive(false);
        }
        
        foreach (HeroTrait trait in hero.traits)
        {
            // traitIcon is indexed by the HeroTrait enum value.
            traitIcon[(int)trait].SetActive(true);
        }
    }

    public void UpdateHero()
    {
        // The level and stats come from data.level, so this must be called again after the level
        // changes, as UpdateHeroList does after a summon.
        heroLevel.text = "<size=70%>Lv</size> " + data.level;
        heroDamageText.text = "x" + GetHeroDamage().ToString("F2");
        heroFirerateText.text = GetHeroAttackCooldown().ToString("F2") + "s";
        SetHeroNew(data.isNew);
    }
}

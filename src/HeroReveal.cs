/*
 * Shows one hero slot in the reveal overview. SetHeroContent stores the hero, copies its Image
 * sprite to the icon and resets the curtain to fully covered, and OnReveal later fades that
 * curtain only if it is active in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroReveal : MonoBehaviour
{
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private FadeScript curtain;

    private HeroContent hero;

    public void OnReveal()
    {
        if(curtain.gameObject.activeInHierarchy)
            curtain.OnLerp();
    }

    public void SetHeroContent(HeroContent hero)
    {
        curtain.SetLerpBegin(1f);
        this.hero = hero;
        this.iconImage.sprite = hero.GetComponent<Image>().sprite;
    }

    public HeroContent GetHero()
    {
        return hero;
    }
}

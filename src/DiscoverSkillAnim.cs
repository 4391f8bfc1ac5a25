/*
 * Drives the reveal of a newly discovered skill as an unlock animation. SetSkill fills in the
 * icon, name and value text. OnDiscoverSkillAnimBegin hides the icon and explosion and puts every
 * fade at its starting value of 1. The overridden BeginAnim then runs the fades, shows the icon
 * and explosion and plays the sound. Closing the animation makes the skill tab rebuild its list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DiscoverSkillAnim : UnlockAnim
{
    [SerializeField]
    private SkillTab tab;

    [SerializeField]
    private FadeScript headerFade;
    [SerializeField]
    private FadeScript skillNameFade;
    [SerializeField]
    private FadeScript skillValueFade;

    [SerializeField]
    private Animator explosionAnim;
    [SerializeField]
    private GameObject iconGo;
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private TextMeshProUGUI skillNameText;
    [SerializeField]
    private TextMeshProUGUI skillValueText;

    [SerializeField]
    private AudioSourceComponent audioSource;

    public void SetSkill(SkillContent skill)
    {
        iconImage.sprite = skill.icon;
        skillNameText.text = skill.name;
        skillValueText.text = skill.value.GetString(1);
    }

    /// <summary>
    /// Must run before BeginAnim so the three fades start from 1 and the icon and explosion stay
    /// hidden until the animation begins.
    /// </summary>
    public void OnDiscoverSkillAnimBegin()
    {
        headerFade.SetLerpBegin(1);
        skillNameFade.SetLerpBegin(1);
        skillValueFade.SetLerpBegin(1);
        iconGo.SetActive(false);
        explosionAnim.gameObject.SetActive(false);
    }

    protected override void BeginAnim()
    {
        headerFade.OnLerp();
        skillNameFade.OnLerp();
        skillValueFade.OnLerp();
        iconGo.SetActive(true);
        explosionAnim.gameObject.SetActive(true);
        audioSource.Play();
    }

    public override void OnClose()
    {
        base.OnClose();
        // The skill list is rebuilt only when the animation closes, after the base close logic has
        // run.
        tab.UpdateSkillList();
    }
}

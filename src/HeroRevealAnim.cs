/*
 * Runs the hero reveal sequence on top of the base UnlockAnim. The slots and count are filled
 * through SetRevealCount and SetHero, and then RunAnim starts an opening transition, waits
 * transitionTime in real time and starts the base animation. BeginAnim takes the next hero from
 * the reveal overview and plays the preview, explosion, lerps and sound for it. OnClose keeps
 * starting the animation again until the overview reports the reveal has ended, and then it runs
 * the closing transition and refreshes the helper tab's hero list.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class HeroRevealAnim : UnlockAnim
{
    [SerializeField]
    private int testing;

    [SerializeField]
    private TMP_ColorGradient[] gradient = new TMP_ColorGradient[5];
    [SerializeField]
    private HeroDirectory dir;
    [SerializeField]
    private HeroPool pool;

    [SerializeField]
    private HeroRevealOverview revealOverview;

    [SerializeField]
    private Animator heroPreview, explosion;
    [SerializeField]
    private TextMeshProUGUI headerText, heroNameText;
    [SerializeField]
    private LerpComponent lerp;
    [SerializeField]
    private AudioSourceComponent audioSource;

    [SerializeField]
    private LerpComponent white;
    [SerializeField]
    private CanvasEvents transition;
    [SerializeField]
    private float backgroundEnableTime = 0.5f;
    [SerializeField]
    private float transitionTime = 1f;
    [SerializeField]
    private Canvas backgroundCanvas;

    [SerializeField]
    private HelperTab tab;


    /// <summary>
    /// For testing only, when onEnable is set and testing is above zero. For example, testing 3
    /// sets the count to 3, fills slots 0 to 2 with pooled heroes and starts the reveal.
    /// </summary>
    protected override void OnEnable()
    {
        if (onEnable && testing > 0)
        {
            SetRevealCount(testing);
            for (int i = 0; i < testing; i++)
            {
                var id = pool.GetFromPool();
                SetHero(i, dir.Get(id).content.GetComponent<HeroContent>());
            }
            OnAnimBegin(true);
        }
    }

    /// <summary>
    /// The transition canvas is enabled first, and the wait uses real time so Time.timeScale does
    /// not affect it. The open branch then shows the background, and the close branch hands off to
    /// the base OnClose and hides the background.
    /// </summary>
    private IEnumerator RunTransition(bool open)
    {
        transition.Enable();
        yield return new WaitForSecondsRealtime(backgroundEnableTime);
        if (open)
        {
            // Before any reveal has begun, the preview stage is reset to its starting state; once
            // reveals are under way, the overview canvas is shown again instead.
            if (!revealOverview.IsRevealBegin())
                CleanHeroRevealAnimCanvas();
            else
                revealOverview.canvas.enabled = true;


            backgroundCanvas.enabled = true;
        }
        else
        {
            base.OnClose();
            backgroundCanvas.enabled = false;
        }
    }

    /// <summary>
    /// The transition coroutine is started without waiting for it to finish. With the defaults of
    /// 0.5s and 1s, the background opens at 0.5s and the base animation starts at 1s.
    /// </summary>
    protected override IEnumerator RunAnim(bool beginDelay)
    {
        StartCoroutine(RunTransition(true));
        yield return new WaitForSecondsRealtime(transitionTime);
        StartCoroutine(base.RunAnim(beginDelay));
    }

    private void CleanHeroRevealAnimCanvas()
    {
        lerp.StopLerp();
        lerp.SetLerpBegin(1f);
        white.SetLerpEnd(1f);
        heroPreview.gameObject.SetActive(false);
        explosion.gameObject.SetActive(false);
    }

    /// <summary>
    /// Once reveals are under way, this hides the overview canvas and resets the lerps and effects
    /// so the next hero's animation starts from a clean state.
    /// </summary>
    public void OnHeroRevealAnimBegin()
    {
        if (revealOverview.IsRevealBegin())
        {
            CleanHeroRevealAnimCanvas();
            revealOverview.canvas.enabled = false;
        }
    }

    /// <summary>
    /// OnReveal advances the overview and returns the hero id, and that id is passed to the preview
    /// Animator as its ID integer.
    /// </summary>
    protected override void BeginAnim()
    {
        lerp.OnLerp();
        white.OnLerp();
        heroPreview.gameObject.SetActive(true);
        heroPreview.SetInteger("ID", OnReveal());
        explosion.gameObject.SetActive(true);
        audioSource.Play();
    }

    /// <summary>
    /// If reveals remain, this does not close and instead starts the animation again for the next
    /// hero.
    /// </summary>
    public override void OnClose()
    {
        if (revealOverview.IsRevealEnd())
        {
            StartCoroutine(RunTransition(false));
            tab.UpdateHeroList();
        }
        else
            OnAnimBegin(true);
    }

    public int OnReveal()
    {
        revealOverview.OnReveal();
        return SetRevealHero(revealOverview.GetHero());
    }

    private int SetRevealHero(HeroContent hero)
    {
        // The rarity value is used directly as an index into gradient, so it must stay below the
        // array length, which is 5 by default.
        headerText.colorGradientPreset = gradient[(int)hero.rarity];
        heroNameText.text = hero.name;
        heroNameText.colorGradientPreset = gradient[(int)hero.rarity];

        return hero.id;
    }

    public void SetRevealCount(int count)
    {
        revealOverview.SetRevealCount( count);
    }

    public void SetHero(int slot, HeroContent hero)
    {
        revealOverview.SetHero(slot, hero);
    }
}

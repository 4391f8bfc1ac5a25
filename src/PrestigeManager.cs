/*
 * Resets a run in exchange for elixir. Prestige grants elixir from the formula, scaled by the
 * Elixir_Multiplier skill. It then moves the stage back to a retained stage, sets gold through the
 * headstart manager, saves resources and statistics, soft-resets stats and spells, spawns a
 * numbered animation and refreshes the UI. UpdateUI locks the button below formula.minStage and
 * shows the gain and the day range.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PrestigeManager : MonoBehaviour
{
    [SerializeField]
    private StatsTab statTab;
    [SerializeField]
    private SpellTab spellTab;
    [SerializeField]
    private SkillTab skillTab;
    [SerializeField]
    private GameObject canvas;
    [SerializeField]
    private GameObject prestigeAnim;
    [SerializeField]
    private Button prestigeButton;
    [SerializeField]
    private TextMeshProUGUI dayText;
    [SerializeField]
    private ResourceDirectory formula;
    [SerializeField]
    private AchievementList achievement;
    [SerializeField]
    private GameObject skillPointsGo;
    [SerializeField]
    private TextMeshProUGUI skillPointsText;
    [SerializeField]
    private GameObject lockedGo;
    [SerializeField]
    private TextMeshProUGUI dayUnlockText;
    [SerializeField]
    private HeadstartManager headstartManager;
    [SerializeField]
    private AudioSource prestigeAudio;

    private void SetButtonLocked(bool locked)
    {
        skillPointsGo.SetActive(!locked);
        lockedGo.SetActive(locked);
        prestigeButton.interactable = !locked;
    }

    protected void UpdateUI()
    {
        int elixirGain = GetElixirGain();
        // The button is locked while the stage is below minStage, and the locked panel then shows
        // the unlock day instead of the gain.
        SetButtonLocked(GameData.resource.data.stage < formula.minStage);
        if (GameData.resource.data.stage >= formula.minStage)
        {
            skillPointsText.text = "+" + elixirGain.ToString();
        }
        else dayUnlockText.text = "DAY " + formula.minStage.ToString();
        dayText.text = "<b>Day " + GameData.resource.data.stage.ToString() + "</b> to Day " + GetResetStage().ToString();
    }

    private void Start()
    {
        UpdateUI();
    }

    public int GetRawElixirGain()
    {
        return formula.GetElixirGain(GameData.resource.data.stage);
    }

    public int GetElixirGain()
    {
        // The result is truncated after multiplying: a raw gain of 10 with multiplier 1.5 gives
        // 15, and with 1.25 it gives 12.
        return (int)(formula.GetElixirGain(GameData.resource.data.stage) * GameData.GetSkillStat(SKILL.Elixir_Multiplier));
    }

    public int GetResetStage()
    {
        // The skill stat is a percentage: 25 becomes 0.25, so stage 40 resets to 10, while stage 3
        // gives 0.75, which Max raises to 1.
        float retainPercent = GameData.GetSkillStat(SKILL.Stage_Retention) * 0.01f;
        if (retainPercent > 0)
        {
            return (int)Mathf.Max(1, GameData.resource.data.stage * retainPercent);
        }
        return 1;
    }

    public void Prestige()
    {
        // The gain must be computed before the stage changes, because it depends on the current
        // stage.
        Shop.AddElixir(GetElixirGain());
        GameData.resource.data.stage = GetResetStage();
        if (GameData.resource.data.stage > 1)
        {
            // Gold is overwritten, not added to.
            GameData.resource.data.gold = headstartManager.GetStageGold(GameData.resource.data.stage);
        }
        else GameData.resource.data.gold = 0;
        GameData.resource.Save();

        GameData.statistic.data.prestigeCount++;
        // Adds the stage being reset to, read after the reset.
        GameData.statistic.data.cumulativeStage += GameData.resource.data.stage;
        GameData.statistic.Save();

        statTab.SoftResetStats();
        spellTab.SoftResetSpells();

        var go = Object.Instantiate(prestigeAnim, canvas.transform, false);
        go.GetComponentInChildren<TextMeshProUGUI>().text = "REWIND #" + GameData.statistic.data.prestigeCount;

        skillTab.UpdateElixirButtons();
        achievement.OnUpdate(ACHIEVEMENT.REWIND_COUNT);
        UpdateUI();
        prestigeAudio.Play();
    }
}

/*
 * Lets the player start at, or skip ahead by, the stage count on a slider. It grants the gold and
 * crates of each stage passed and saves progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadstartManager : MonoBehaviour
{
    [SerializeField] private Slider stageSlider = null;
    [SerializeField] private ResourceDirectory formula = null;
    [SerializeField] private StagePool stagePool = null;
    [SerializeField] private StagePool bossStagePool = null;
    [SerializeField] private SceneTransition sceneTransition = null;

    public void OnHeadstart()
    {
        // Only slider values above 1 act. For example, 12 moves to stage 12 and pays stages 1 to
        // 11, with crates for stages 5 and 10.
        if (stageSlider.value > 1f)
        {
            // Sets the current stage to the slider value, and the best stage when that is higher.
            if ((GameData.resource.data.stage = (int)stageSlider.value) > GameData.statistic.data.maxStage)
            {
                GameData.statistic.data.maxStage = GameData.resource.data.stage;
            }
            for (int i = 1; i < stageSlider.value; ++i)
            {
                Shop.AddGold(GetStageGold(i));
                if (i % 5 == 0)
                {
                    Shop.AddCrate(1);
                }
            }
            GameData.statistic.Save();
            GameData.resource.Save();
        }
    }

    public int GetStageGold(int stageNo)
    {
        // Stage gold is the formula amount plus the gold of the Stage component on that stage's
        // pool entry.
        return formula.GetStageGold(stageNo) + (stagePool.GetStage(stageNo).GetComponent<Stage>().GetGold(stageNo));
    }

    public void SkipStage()
    {
        // Skips as many stages as the slider value, starting from the current one. For example,
        // from stage 4 with a value of 3, it pays stages 4, 5 and 6, gives a crate for 5, and ends
        // on stage 7.
        for (int i = 0; i < stageSlider.value; ++i)
        {
            Shop.AddGold(GetStageGold(GameData.resource.data.stage));
            if (GameData.resource.data.stage % 5 == 0)
            {
                Shop.AddCrate(1);
            }
            if ((++GameData.resource.data.stage) > GameData.statistic.data.maxStage)
            {
                GameData.statistic.data.maxStage = GameData.resource.data.stage;
            }
        }

        GameData.statistic.Save();
        GameData.resource.Save();
        sceneTransition.LoadShop();
    }
}

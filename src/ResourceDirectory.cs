/*
 * Evaluates tuned formulas for stage gold, elixir gain and skill cost, and truncates each result
 * to an int.
 */
using UnityEngine;

public class ResourceDirectory : MonoBehaviour
{
    [SerializeField]
    SimpleEquation stageGoldFormula;
    public int minStage;
    [SerializeField]
    DivisorExponentEquation elixirFormula;
    [SerializeField]
    SimpleEquation skillCostFormula;

    //get-set
    public int GetStageGold(int stageNo)
    {
        return (int)stageGoldFormula.GetY(stageNo);
    }

    public int GetElixirGain(int stageNo)
    {
        // Stages below minStage give no elixir.
        if (stageNo >= minStage)
            return (int)(elixirFormula.GetY(stageNo));
        else
            return 0;
    }

    public int GetSkillCost(int skillsDiscovered)
    {
        // Prices the next skill, so with none discovered the formula is read at 1.
        return (int)skillCostFormula.GetY(skillsDiscovered + 1);
    }
}

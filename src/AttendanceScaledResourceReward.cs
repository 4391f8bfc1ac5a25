/*
 * Sets the reward count from a formula of the current stage and shows it. Stage 1 gives x = 0, and
 * the result is truncated to an int.
 */
using UnityEngine;
using TMPro;

public class AttendanceScaledResourceReward : AttendanceResourceReward
{
    [SerializeField] private TextMeshProUGUI countText = null;
    [SerializeField] private SimpleEquation formula;

    private void Start()
    {
        count = (int)formula.GetY(GameData.resource.data.stage - 1);
        countText.text = count.ToString();
    }
}

/*
 * Fills one quest row from the quest's shared content and its saved entry. A claimed marker
 * replaces the claim button once completed is set, and the return value mirrors the button's
 * interactable state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One daily quest row: requirement, progress, ruby reward and claim button.
/// </summary>
public class QuestUI : MonoBehaviour
{
    [SerializeField]
    private Image questIcon;
    [SerializeField]
    private TextMeshProUGUI questTitle;
    [SerializeField]
    private TextMeshProUGUI questReqText;
    [SerializeField]
    private TextMeshProUGUI questProgText;
    [SerializeField]
    private TextMeshProUGUI rewardText;
    [SerializeField]
    private Slider questProg;
    [SerializeField]
    private GameObject claimedGo;
    [SerializeField]
    private Button claimButton;

    /// <summary>
    /// Returns whether the quest can be claimed now.
    /// </summary>
    public bool SetQuest(QuestContent content, QuestData.Quest quest, int progress)
    {
        questIcon.sprite = content.icon;
        questTitle.text = content.title;
        questReqText.text = content.reqBef + quest.count + content.reqAft;
        questProgText.text = progress + "/" + quest.count;
        // The float cast keeps the fraction: 7 of 10 gives 0.7, where integer division would give
        // 0.
        questProg.value = (float)progress / quest.count;
        rewardText.text = "x" + quest.reward;

        claimedGo.SetActive(quest.completed);
        claimButton.gameObject.SetActive(!quest.completed);
        // Open only for an unclaimed quest whose progress has reached the count, for example 10/10
        // or 12/10.
        claimButton.interactable = !quest.completed && progress >= quest.count;
        return claimButton.interactable;
    }
}

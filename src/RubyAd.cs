/*
 * Offers rubies for watching a rewarded video, limited by the daily rubyAds counter. The label and
 * button show the remaining views on start and on daily reset. PlayAd shows the ad only when views
 * remain and an ad is ready. A finished view uses up one view, adds rubies, saves both data sets,
 * refreshes the UI and plays the purchase animation a frame later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using TMPro;

public class RubyAd : MonoBehaviour
{
    [SerializeField] private ResourceBar reBar;
    [SerializeField] private int rubies = 10;
    [SerializeField] private int purchaseAnimCount = 5;

    [SerializeField] private TextMeshProUGUI descText;
    [SerializeField] private Button adButton;

    [SerializeField] private Canvas popupCanvas;
    [SerializeField] private Canvas tabCanvas;

    private void Start()
    {
        UpdateRubyAd();
    }

    public void OnDailyReset()
    {
        UpdateRubyAd();
    }

    private void UpdateRubyAd()
    {
        // A negative counter leaves the label unchanged, but the button is still disabled below.
        if (GameData.dailies.data.rubyAds >= 0)
            descText.text = "<color=white>" + GameData.dailies.data.rubyAds.ToString() + "/" + DailiesData.numRubyAds.ToString() + "</color> Available";
        adButton.interactable = GameData.dailies.data.rubyAds > 0;
    }

    public void PlayAd()
    {
        if(GameData.dailies.data.rubyAds > 0)
        {
            // When no ad is ready, the tap does nothing and gives no feedback.
            if (Advertisement.IsReady())
            {
                var options = new ShowOptions { resultCallback = HandleAdResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }
        else
        {
            UpdateRubyAd();
        }
    }

    private void HandleAdResult(ShowResult result)
    {
        // Skipped or failed views give no reward and keep the view count.
        if (result == ShowResult.Finished)
        {
            OnAdComplete();
        }
    }

    private IEnumerator DoPurchaseAnim()
    {
        yield return null;
        reBar.PurchaseAnim(transform.position, purchaseAnimCount);
    }

    private void OnAdComplete()
    {
        // The counter is saved before the rubies are added, then resources are saved separately.
        GameData.dailies.data.rubyAds--;
        GameData.dailies.Save();
        Shop.AddRuby(rubies);
        GameData.resource.Save();
        UpdateRubyAd();
        StartCoroutine(DoPurchaseAnim());
    }
}

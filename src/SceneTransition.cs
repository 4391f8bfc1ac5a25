using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades the scene in at start and out before loading the next one; it is in transit, and ignores
/// further loads, during both.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    [SerializeField]
    private string menuScene = "MainMenu";
    [SerializeField]
    private string shopScene = "Shop";
    [SerializeField]
    private string campaignScene = "Campaign";
    [SerializeField]
    private FadeScript fade;
    [SerializeField]
    private float transitionTime = 0.5f;

    private bool inTransit = true;

    private void Start()
    {
        StartCoroutine(DoFadeIn());
    }

    private IEnumerator DoFadeIn()
    {
        // The cover fades out to show the scene; realtime, since a paused game may have left
        // timeScale at 0.
        fade.SetFadeIn(false);
        fade.OnLerp();
        yield return new WaitForSecondsRealtime(transitionTime);
        inTransit = false;
    }

    private IEnumerator DoLoad(string scene)
    {
        fade.SetFadeIn(true);
        fade.OnLerp();
        yield return new WaitForSecondsRealtime(transitionTime);
        Time.timeScale = 1f;
        SceneManager.LoadScene(scene);
    }

    private void Load(string scene)
    {
        if (!inTransit)
        {
            inTransit = true;
            StartCoroutine(DoLoad(scene));
        }
    }

    public bool IsInTransit()
    {
        return inTransit;
    }

    public void LoadMenu()
    {
        Load(menuScene);
    }

    public void LoadShop()
    {
        Load(shopScene);
    }

    public void LoadCampaignMode()
    {
        Load(campaignScene);
    }
}

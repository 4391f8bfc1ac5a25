/*
 * Shows the live amount of one resource and plays purchase effects. Update polls GameData every
 * frame and rewrites the text only when the value changed. PurchaseAnim spawns sprites at a point,
 * sends them toward animEndPoint and plays a random purchase clip.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ResourceBar : MonoBehaviour
{
    [SerializeField]
    private Resource currentResource;
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private Canvas animCanvas;
    [SerializeField]
    private GameObject purchaseAnimPrefab;
    [SerializeField]
    private Transform animEndPoint;
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private RandomAudioClip purchaseAudio;

    [SerializeField]
    private int maxAnimCount = 20;

    private int currentValue;

    public virtual void SetResource(Resource resource)
    {
        currentResource = resource;
    }

    private static int GetValue(Resource resource)
    {
        switch (resource)
        {
            case Resource.GOLD: return GameData.resource.data.gold;
            case Resource.ELIXIR: return GameData.resource.data.elixir;
            case Resource.CRATE: return GameData.resource.data.crate;
            case Resource.TICKET: return GameData.resource.data.ticket;
            case Resource.RUBY: return GameData.resource.data.ruby;
        }
        // An unlisted resource falls back to gold.
        return GameData.resource.data.gold;
    }

    private void SetValue(int value)
    {
        currentValue = value;
        text.text = value.ToString();
    }

    private void UpdateValue(int value)
    {
        // Skipping unchanged values avoids rewriting the text every frame.
        if (currentValue != value)
        {
            SetValue(value);
        }
    }

    private void Start()
    {
        SetValue(GetValue(currentResource));
    }

    private void Update()
    {
        UpdateValue(GetValue(currentResource));
    }

    public void PurchaseAnim(Vector3 position, int count)
    {
        // The count is capped: buying 100 with the default cap of 20 spawns 20. A zero or negative
        // count spawns none, but the sound still plays when a clip is set.
        for (int i = 0; i < Mathf.Min(count, maxAnimCount); i++)
        {
            var go = Instantiate(purchaseAnimPrefab, animCanvas.transform);
            go.transform.position = position;
            go.GetComponent<PurchaseAnimScript>().OnAnim(position, animEndPoint.position);
        }

        if (purchaseAudio != null)
        {
            audioSource.PlayOneShot(purchaseAudio.GetAudioClip());
        }
    }
}

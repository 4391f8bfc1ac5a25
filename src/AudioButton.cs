/*
 * Toggles all game audio on or off through AudioListener.volume and swaps the button sprite. It
 * stores the choice as 1 or 0 under "AudioVolume" in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioButton : MonoBehaviour
{
    [SerializeField] private Image image = null;
    [SerializeField] private Sprite audioOnSprite = null;
    [SerializeField] private Sprite audioOffSprite = null;
    private bool audioOn = false;

    private void Start()
    {
        // With no stored key, audio starts on; any stored value above 0 counts as on.
        if (PlayerPrefs.HasKey("AudioVolume"))
        {
            SetAudio(PlayerPrefs.GetFloat("AudioVolume") > 0f);
        } else {
            SetAudio(true);
        }
    }

    private void SetAudio(bool audioOn)
    {
        this.audioOn = audioOn;

        if (audioOn)
        {
            image.sprite = audioOnSprite;
            PlayerPrefs.SetFloat("AudioVolume", 1f);
            AudioListener.volume = 1f;
        } else {
            image.sprite = audioOffSprite;
            PlayerPrefs.SetFloat("AudioVolume", 0f);
            AudioListener.volume = 0f;
        }
    }

    public void ToggleAudio()
    {
        SetAudio(!audioOn);
    }
}

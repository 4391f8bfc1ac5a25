/*
 * Switches between a stage track and a boss track. It fades out the active one and starts the
 * requested one unless that one is already playing. activeBGM records the current track.
 */
using UnityEngine;

public class StageBGM : MonoBehaviour {
    [SerializeField] private AudioSourceController stageBGM;
    [SerializeField] private AudioSourceController bossBGM;
    [SerializeField] private float fadeDuration = 4f;
    [SerializeField] private AudioSourceController activeBGM;

    public void PlayStageBGM() {
        if(activeBGM == bossBGM && bossBGM.IsPlaying()) {
            bossBGM.FadeOut(false);
        }
        // An unset activeBGM also forces a start, so the first call always plays the requested
        // track.
        if(!activeBGM || !stageBGM.IsPlaying()) {
            stageBGM.Play();
            activeBGM = stageBGM;
        }
    }

    public void PlayBossStageBGM() {
        if (activeBGM == stageBGM && stageBGM.IsPlaying()) {
            stageBGM.FadeOut(false);
        }
        if (!activeBGM || !bossBGM.IsPlaying()) {
            bossBGM.Play();
            activeBGM = bossBGM;
        }
    }

    public void FadeOut() {
        if(activeBGM && activeBGM.IsPlaying()) {
            activeBGM.FadeOut(false);
        }
    }
}

/*
 * Each time it is enabled, restarts a wait of splashTime seconds in real time, which timeScale
 * does not affect, and then loads the menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScene : MonoBehaviour {
    [SerializeField] private float splashTime = 3f;
    [SerializeField] private string menuScene;

    private void OnEnable() {
        StopAllCoroutines();
        StartCoroutine(DoSplash());
    }

    private IEnumerator DoSplash() {
        yield return new WaitForSecondsRealtime(splashTime);
        SceneManager.LoadScene(menuScene);
    }
}

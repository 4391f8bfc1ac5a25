using System.Collections;
using UnityEngine;

/// <summary>
/// First-visit hints: on day 1 how to shoot, on day 3 how to cast. Each shows once the game runs
/// and hides after the first shot or spell.
/// </summary>
public class TutorialManager : MonoBehaviour {
  [SerializeField] private GameObject shootTutorial;
  [SerializeField] private GameObject spellTutorial;

  public void RunShootTutorial () {
    StartCoroutine (RunTutorial (shootTutorial, false));
  }

  public void RunSpellTutorial () {
    StartCoroutine (RunTutorial (spellTutorial, true));
  }

  private IEnumerator RunTutorial (GameObject tutorial, bool spell) {
    // Loading may happen during the cinematic, before the game runs.
    while (!GameStateHandler.IsState (GameStateHandler.State.Game)) yield return null;

    tutorial.SetActive (true);
    while ((spell ? GameplayStatistics.spellsCasted : GameplayStatistics.shotsFired) == 0) yield return null;
    tutorial.SetActive (false);
  }
}

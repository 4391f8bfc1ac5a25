using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the day: every bossInterval-th day takes its stage from the boss pool. Once the game is
/// running the waves come one at a time, each after the previous is cleared; clearing the last one
/// ends the day in victory.
/// </summary>
public class StageManager : MonoBehaviour {
  [SerializeField] private StagePool stagePool;
  [SerializeField] private StagePool bossStagePool;
  [SerializeField] private int bossInterval = 5;
  [SerializeField] private float timeBetweenWaves = 2f;
  [SerializeField] private GameStateHandler gameState;
  [SerializeField] private StageBGM stageBGM;
  [SerializeField] private RectTransform progressBar;
  [SerializeField] private GameObject progressNodePrefab;

  /// <summary>
  /// The current day, 1-based; valid before Load, as pooled enemies read it when they are made.
  /// </summary>
  public static int GetStageNo () {
    return GameData.resource.data.stage;
  }

  public void Load (Stage overwriteStage) {
    int stageNo = GetStageNo ();
    GameObject prefab = overwriteStage ? overwriteStage.gameObject
      : stageNo % bossInterval == 0 ? bossStagePool.GetStage (stageNo / bossInterval) : stagePool.GetStage (stageNo);
    Stage stage = Instantiate (prefab, transform).GetComponent<Stage> ();
    Stage.spawnOrigin = stage.transform.position;

    StageProgressBarNode[] nodes = new StageProgressBarNode[stage.waves.Length];
    for (int i = 0; i < nodes.Length; i++) {
      nodes[i] = Instantiate (progressNodePrefab, progressBar).GetComponent<StageProgressBarNode> ();
      nodes[i].SetWidth (i, progressBar.sizeDelta.x / nodes.Length);
      nodes[i].OnLerp ();
    }

    StartCoroutine (RunStage (stage, nodes));
  }

  private IEnumerator RunStage (Stage stage, StageProgressBarNode[] nodes) {
    // Waits out the cinematic and anything else that holds the start.
    while (!GameStateHandler.IsState (GameStateHandler.State.Game)) yield return null;

    for (int i = 0; i < nodes.Length; i++) {
      Stage.Wave wave = stage.waves[i];
      yield return new WaitForSeconds (timeBetweenWaves);

      if (wave.enemy.GetComponent<BossBase> ()) stageBGM.PlayBossStageBGM ();
      nodes[i].OnBegin ();
      EnemyPool.Instantiate (wave.formation, wave.enemy.id);
      EnemyPool.PlayBattlecry (wave.enemy.id);

      // Summoned enemies also hold the wave open; the fill shows the share of the formation gone.
      float size = wave.formation.offsets.Length;
      while (EnemyBase.count > 0) {
        nodes[i].SetFill (Mathf.Clamp01 (1f - EnemyBase.count / size));
        yield return null;
      }
      nodes[i].SetFill (1f);
      nodes[i].SetFilled ();
    }

    // A pause or countdown holds the victory until the game runs again.
    while (!GameStateHandler.IsState (GameStateHandler.State.Game)) yield return null;

    stageBGM.FadeOut ();
    if (gameState.CanContinue ()) {
      gameState.OnVictoryAutoContinue ();
    } else {
      gameState.OnVictory ();
    }
  }
}

/*
 * Sets up a stage scene. Start applies an optional stage override. It then either lets the
 * cinematic play with Load as its callback, or calls Load itself and switches the global state to
 * Game. Load applies the damage multipliers, builds the player's shooter from the equipped weapon
 * and spawns each equipped hero into its parent slot. It then loads the remaining managers, starts
 * the music and runs a tutorial on stage 1 or 3.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour {
  [SerializeField]
  private bool playCinematics = true;
  [SerializeField]
  private int overwriteStageNo;

  [SerializeField]
  private bool spawnHeroes = true;
  [SerializeField]
  private Transform[] heroParent = new Transform[6];

  [SerializeField]
  private Stage overwriteStage;
  [SerializeField]
  private TutorialManager tutorial;
  [SerializeField]
  private CinematicManager cinematic;
  [SerializeField]
  private StageManager stage;
  [SerializeField]
  private GoldManager gold;
  [SerializeField]
  private SpellHUDManager spellHUD;
  [SerializeField]
  private PlayerAnim player;
  [SerializeField]
  private Base playerBase;
  [SerializeField]
  private StageBGM stageBGM;

  public void Load () {
    EnemyBase.mobDamage = GameData.GetSkillStat (SKILL.Mob_Damage_Multiplier);
    BossBase.bossDamage = GameData.GetSkillStat (SKILL.Boss_Damage_Multiplier);

    player.InitShooter (GameDirectory.weapon.Get(GameData.weapon.data.GetEquippedWeapon().id).shooterPrefab)
      .GetComponent<PlayerController>().Load();
    playerBase.Load ();

    if (spawnHeroes) {
      for (int i = 0; i < GameData.hero.data.equippedHeroes.Count; i ++) {
        int id = GameData.hero.data.equippedHeroes[i];
        // A negative id marks an empty slot; entry i of equippedHeroes goes under heroParent[i].
        if (id >= 0) {
          GameObject instance = Instantiate (GameData.GetHeroDirectory().Get(id).prefab, heroParent[i], false);
          instance.transform.localPosition = Vector3.zero;
          // Hero damage is the player's damage stat times the hero damage skill, e.g. 20 × 1.5
          // gives 30.
          instance.GetComponentInChildren<AIController>().Load(GameData.GetPlayerStat(STAT.Damage) * GameData.GetSkillStat(SKILL.Hero_Damage), GameData.hero.data.heroList[id].level);
        }
      }
    }

    if (gold) gold.Load();
    if (spellHUD) spellHUD.Load ();
    if (stage) stage.Load (overwriteStage);

    stageBGM.PlayStageBGM();

    // Runs only while the current stage is also the highest stage reached.
    if (GameData.resource.data.stage == 1 && GameData.statistic.data.maxStage == 1) tutorial.RunShootTutorial();
    if (GameData.resource.data.stage == 3 && GameData.statistic.data.maxStage == 3) tutorial.RunSpellTutorial();
  }

  private void Start () {
    if (overwriteStageNo > 0) GameData.resource.data.stage = overwriteStageNo;
    if (playCinematics) {
      // A stage below the highest reached skips the cinematic. Otherwise, a false result from
      // StartAnimation means no cinematic ran, so loading happens here. On true, Load is left to
      // the cinematic and the state is not changed here.
      if (GameData.resource.data.stage < GameData.statistic.data.maxStage
      || !cinematic.StartAnimation(GameData.resource.data.stage, Load)) {
        Load();
        GameStateHandler.GlobalOnState (GameStateHandler.State.Game);
      }
    } else {
      Load ();
      GameStateHandler.GlobalOnState (GameStateHandler.State.Game);
    }
  }

}

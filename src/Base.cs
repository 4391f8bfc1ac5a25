using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The player's wall: its health and the mana spells use. Health and mana come from the stats;
/// mana regenerates while the game runs, and the base falling ends the day in defeat.
/// </summary>
public class Base : MonoBehaviour {
  private static Base instance;
  /// <summary>
  /// The wall's front edge, where hits on it show.
  /// </summary>
  public static float xPos;

  [SerializeField] private GameStateHandler gameState;
  [SerializeField] private Image healthBar;
  [SerializeField] private TextMeshProUGUI healthText;
  [SerializeField] private Image manaBar;
  [SerializeField] private TextMeshProUGUI manaText;

  private BaseStatsheet stats = new BaseStatsheet ();
  private float health;
  private float mana;

  private void Awake () {
    instance = this;
    xPos = GetComponent<Collider2D> ().bounds.max.x;
  }

  public void Load () {
    stats.Load ();
    health = stats.health;
    mana = stats.mana;
    UpdateHealth ();
    UpdateMana ();
  }

  private void Update () {
    if (GameStateHandler.IsState (GameStateHandler.State.Game)) {
      mana = Mathf.Min (stats.mana, mana + stats.manaRegen * Time.deltaTime);
      UpdateMana ();
    }
  }

  private void UpdateHealth () {
    healthBar.fillAmount = health / stats.health;
    healthText.text = ((int) health).ToString ();
  }

  private void UpdateMana () {
    manaBar.fillAmount = mana / stats.mana;
    manaText.text = ((int) mana).ToString ();
  }

  /// <summary>
  /// Ignored outside the game, so hits landing after the fall cannot end the day twice.
  /// </summary>
  public static void TakeDamage (float damage) {
    if (GameStateHandler.IsState (GameStateHandler.State.Game)) {
      instance.health = Mathf.Max (0f, instance.health - damage);
      instance.UpdateHealth ();

      if (instance.health <= 0f) {
        instance.gameState.OnDefeat ();
      }
    }
  }

  public static bool CanUseMana (float cost) {
    return instance.mana >= cost;
  }

  public static void UseMana (float cost) {
    instance.mana = Mathf.Max (0f, instance.mana - cost);
    instance.UpdateMana ();
  }

  public static void RecoverMana (float amount) {
    instance.mana = Mathf.Min (instance.stats.mana, instance.mana + amount);
    instance.UpdateMana ();
  }

  public static float GetTotalMana () {
    return instance.stats.mana;
  }
}

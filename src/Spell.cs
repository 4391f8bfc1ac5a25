/*
 * Handles one castable spell whose cost and cooldown come from a statsheet. A cast spends the cost
 * through Base, spawns a pooled effect, hands it the stats and starts the cooldown. cooldownTimer
 * counts up by Time.deltaTime, and the spell is ready once it reaches cooldown. HUD pointer events
 * arrive through the virtual OnPointer methods, which subclasses override to change how a cast is
 * aimed.
 */
using UnityEngine;

public class Spell : ObjectPoolManager
{
    [SerializeField] protected float cost = 10;
    [SerializeField] private float cooldown = 1;
    protected SpellStatsheet stats;
    [SerializeField] private Sprite icon;
    private float cooldownTimer;

    [SerializeField] protected GameObject spellAnimPrefab;
    private ObjectPool spellAnimPool;
    [SerializeField] protected AudioSourceComponent audioSource;

    protected float cooldownReduction;

    private void Awake()
    {
        // One effect instance is prepared ahead of time when a pool is created.
        spellAnimPool = CreateObjectPool(spellAnimPrefab);
        if (spellAnimPool)
        {
            spellAnimPool.Prepare(1);
        }
    }

    public void SetStats(SpellStatsheet stats)
    {
        this.stats = stats;
        cost = stats.GetStat("mana_cost");
        // GetStat returns 0 for a missing stat, so a spell without mana_cost is charged its
        // health_cost instead.
        if (cost == 0)
        {
            cost = stats.GetStat("health_cost");
        }
        cooldown = stats.GetStat("cooldown");
    }

    public Sprite GetIcon()
    {
        return icon;
    }

    public void SetCooldownReduction(float cooldownReduction)
    {
        this.cooldownReduction = cooldownReduction;
    }

    public int GetCost()
    {
        return (int)cost;
    }

    public float GetCooldownPercentage()
    {
        // 0 right after a full cooldown starts, 1 when the spell is ready.
        return cooldownTimer / cooldown;
    }

    public float GetCooldownTimeLeft()
    {
        return cooldown - cooldownTimer;
    }

    public bool IsOnCooldown()
    {
        return cooldownTimer < cooldown;
    }

    public virtual void PutOnCooldown(float cooldownScale = 1)
    {
        // Scale 1 sets the timer to 0, a full cooldown, and scale 0 makes the spell ready. A
        // cooldown of 5 with scale 0.8 leaves 4 seconds.
        cooldownTimer = cooldown * (1 - cooldownScale);
    }

    public virtual void OnPointerDownHUD()
    {
        UseSpell();
    }

    public virtual void OnPointerEnterHUD() { }
    public virtual void OnPointerExitHUD() { }

    protected virtual void OnUseSpell()
    {
        GameplayStatistics.spellsCasted++;
    }

    protected void UseSpell()
    {
        // Casts at the prefab's own stored position, without any aiming; with no prefab nothing is
        // spawned, so the position is unused.
        UseSpell(spellAnimPrefab ? spellAnimPrefab.transform.position : Vector3.zero, Quaternion.identity);
    }

    protected virtual void UseSpell(Transform transform)
    {
        UseSpell(transform.position, transform.rotation);
    }

    protected virtual void UseSpell(Vector3 position, Quaternion rotation)
    {
        if (CanUseSpell())
        {
            Base.UseMana(GetCost());
            GenerateSpellAnim(position, rotation);
            if (audioSource)
            {
                audioSource.Play();
            }
            OnUseSpell();
            // With a cooldown reduction of 0.2 the spell waits 80 percent of its cooldown.
            PutOnCooldown(1 - cooldownReduction);
        }
    }

    private void GenerateSpellAnim(Vector3 position, Quaternion rotation)
    {
        if (spellAnimPrefab)
        {
            GameObject spellAnim = spellAnimPool.Instantiate(position, rotation);
            PostGenerateSpellAnim(spellAnim);
        }
    }

    /// <summary>
    /// The default looks for a SpellTriggerManager; spells whose effects use another manager
    /// override this.
    /// </summary>
    protected virtual void PostGenerateSpellAnim(GameObject spellAnim)
    {
        spellAnim.GetComponent<SpellTriggerManager>().SetStats(stats);
    }

    public bool CanUseSpell()
    {
        return !IsOnCooldown() && HasEnoughMana();
    }

    public bool HasEnoughMana()
    {
        return Base.CanUseMana(GetCost());
    }

    protected virtual void Start()
    {
        // Starts the scene on cooldown, shortened by any reduction.
        PutOnCooldown(1 - cooldownReduction);
    }

    protected virtual void Update()
    {
        // The timer can pass cooldown by one frame's delta and is clamped back on the next frame.
        if(cooldownTimer > cooldown)
        {
            cooldownTimer = cooldown;
            return;
        }
        cooldownTimer += Time.deltaTime;
    }


}

/*
 * Builds the row of spell HUD buttons on Load. It takes the spells to show either from the
 * inspector list or by compacting the saved equipped list into that list. It then instantiates one
 * HUD per non-Null spell, centred on this object, and gives each its prefab, its cooldown
 * reduction and a statsheet built from saved progress. Enabling, disabling and cooldown calls are
 * passed on to every HUD built.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpellHUDManager : MonoBehaviour
{
    [SerializeField] private SpellDirectory directory;
    [SerializeField] private GameObject hudPrefab;
    [SerializeField] private float distBetweenHUD;
    /// <summary>
    /// Six slots by default; the saved list is copied in only up to this length.
    /// </summary>
    [SerializeField] private SPELL[] spell = new SPELL[6];
    [SerializeField] private bool overwriteSpells;

    private List<SpellHUD> spellHUDList = new List<SpellHUD>();

    private void OnEnable()
    {
        foreach (SpellHUD spellHUD in spellHUDList)
        {
            spellHUD.enabled = true;
        }
    }

    private void OnDisable()
    {
        foreach (SpellHUD spellHUD in spellHUDList)
        {
            spellHUD.enabled = false;
        }
    }

    private void PutOnCooldown(float cooldownScale)
    {
        foreach (SpellHUD spellHUD in spellHUDList)
        {
            spellHUD.PutOnCooldown(cooldownScale);
        }
    }

    public void PutOnCooldown()
    {
        foreach (SpellHUD spellHUD in spellHUDList)
        {
            spellHUD.PutOnCooldown();
        }
    }

    public void Load()
    {
        int spellCount = 0;
        if(overwriteSpells)
        {
            // With the override on, all non-Null inspector entries are counted; the build loop
            // below skips the Null entries among them.
            foreach (SPELL spell in spell)
            {
                if (spell != SPELL.Null)
                {
                    spellCount++;
                }
            }
        }
        else
        {
            for(int i = 0; i < spell.Length; i++)
            {
                // Copying stops at the end of the saved list; empty slots are skipped, so the
                // equipped spells sit side by side.
                if(i >= GameData.spell.data.equippedSpells.Count)
                {
                    break;
                }
                if(GameData.spell.data.equippedSpells[i] != SPELL.Null)
                {
                    spell[spellCount++] = GameData.spell.data.equippedSpells[i];
                }
            }
        }
        int index = 0;
        // The check index < spellCount ends the loop once spellCount HUDs exist, so inspector
        // entries left past the copied spells are not built.
        for (int i = 0; i < spell.Length && index < spellCount; i++)
        {
           
            if (spell[i] != SPELL.Null)
            {
                GameObject hud = Instantiate(hudPrefab, transform);
                // Centres the row: with 3 HUDs and distBetweenHUD 100, the x positions are -100, 0
                // and 100.
                hud.GetComponent<RectTransform>().anchoredPosition = new Vector2(index * distBetweenHUD - 0.5f * (spellCount - 1) * distBetweenHUD, 0);
                SpellHUD hudScript = hud.GetComponent<SpellHUD>();
                spellHUDList.Add(hudScript); 
                // The skill stat is a percent, so 20 becomes a 0.2 reduction.
                hudScript.SetSpellHUD(directory.Get(spell[i]).prefab, GameData.GetSkillStat(SKILL.Spell_Cooldown_Reduction) * 0.01f);
                // The level is at least 1, and the base damage multiplies player damage, the
                // weapon's spell_damage stat and the spell damage skill.
                hudScript.SetStats(new SpellStatsheet(directory.Get(spell[i]).content, Mathf.Max(1, GameData.spell.data.GetSpellLevel(spell[i])), GameData.GetPlayerStat(STAT.Damage) * GameData.GetWeaponStat("spell_damage", 1) * GameData.GetSkillStat(SKILL.Spell_Damage)));
                index++;
            }
        }
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.F1))
        {
            // F1 resets every spell's cooldown and refills mana.
            PutOnCooldown(0);
            Base.RecoverMana(Base.GetTotalMana());
        }
    }
}

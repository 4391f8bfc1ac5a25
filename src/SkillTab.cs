/*
 * Runs a shop tab where the player discovers random undiscovered skills, upgrades them with elixir
 * and rerolls one discovered skill into another. LoadTab must run first: it caches the saved skill
 * data, builds the list rows and fills the discovery pool from every skill whose level is below 1.
 * DiscoverSkill and OnRerollSkill change saved levels and the pool at once, record the affected
 * IDs in rerolledSkillID and discoveredSkillID, and start the discover animation. UpdateSkillList
 * then applies those pending IDs to the list UI and clears them. UpdateElixirButtons is handed to
 * each row so every button refreshes after elixir is spent.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class SkillTab : ShopTab
{
    /// <summary>
    /// Set in LoadTab; every other method reads through it.
    /// </summary>
    private SkillDataManager skill;
    [SerializeField] private SkillDirectory directory;
    [SerializeField] private ResourceDirectory formula;
    [SerializeField] private DiscoverSkillButton discoverButton;
    [SerializeField] private SkillList skillList;
    [SerializeField] private DiscoverSkillAnim discoverAnim;
    [SerializeField] private TextMeshProUGUI skillsDiscoveredText;
    [SerializeField] private PurchasePopup purchasePopup;
    /// <summary>
    /// Ruby prices for a reroll, indexed by the number of discovered skills minus one and clamped
    /// to the last entry.
    /// </summary>
    [SerializeField] private List<int> rerollCost = new List<int>();

    /// <summary>
    /// Skills not yet discovered; discovery draws from it without replacement, and a rerolled skill
    /// is put back.
    /// </summary>
    private List<SKILL> skillDiscoverPool = new List<SKILL>();
    /// <summary>
    /// Pending row changes for UpdateSkillList; -1 means nothing pending. During a reroll both are
    /// set, with discoveredSkillID holding the replacement.
    /// </summary>
    private int rerolledSkillID = -1;
    private int discoveredSkillID = -1;

    void SetSkillsDiscoveredText(int numSkills)
    {
        // For example, 3 listed skills and NUM_SKILL of 10 gives "3/10 Skills Discovered".
        skillsDiscoveredText.text = numSkills + "/" + ((int)SKILL.NUM_SKILL).ToString() + " Skills Discovered";
    }

    public override void LoadTab()
    {
        base.LoadTab();

        skill = GameData.skill;
        
        skillList.LoadList(directory, skill.data, UpdateElixirButtons, RerollSkill);
        SetSkillsDiscoveredText(skillList.GetListCount());
        // The discovery price depends on how many skills are already listed, so it is recomputed
        // wherever that count changes.
        discoverButton.SetCost(formula.GetSkillCost(skillList.GetListCount()));

        for (int i = 0; i < (int)SKILL.NUM_SKILL; ++i)
        {
            // Level 0 marks a skill as undiscovered.
            if (skill.data.skill[i].level < 1)
            {
                skillDiscoverPool.Add((SKILL)i);
            }
        }
    }

    public void UpdateElixirButtons()
    {
        discoverButton.UpdateButton();
        skillList.UpdateUpgradeButtons();
    }

    public override void OnOpenTab()
    {
        base.OnOpenTab();
        UpdateElixirButtons();
    }

    public void ResetSkills()
    {
        skill.Reset();
        skill.Save();
        skillList.Reset();
        SetSkillsDiscoveredText(skillList.GetListCount());
        discoverButton.SetCost(formula.GetSkillCost(skillList.GetListCount()));
        UpdateElixirButtons();

        // The pool is rebuilt from the reset levels so that reset skills can be discovered again.
        skillDiscoverPool.Clear();
        for (int i = 0; i < (int)SKILL.NUM_SKILL; ++i)
        {
            if (skill.data.skill[i].level < 1)
            {
                skillDiscoverPool.Add((SKILL)i);
            }
        }
    }

    public void UpdateSkillList()
    {
        // The reroll case is checked first because a reroll sets both IDs; it replaces the
        // existing row instead of adding one, so the count and the discovery price stay the same.
        if (rerolledSkillID >= 0)
        {
            skillList.RerollUI((SKILL)rerolledSkillID, directory.Get(discoveredSkillID), skill.data.skill[discoveredSkillID], UpdateElixirButtons, RerollSkill);
            UpdateElixirButtons();
            rerolledSkillID = -1;
            discoveredSkillID = -1;
        }
        else if (discoveredSkillID >= 0)
        {
            skillList.AddUI(directory.Get(discoveredSkillID), skill.data.skill[discoveredSkillID], UpdateElixirButtons, RerollSkill);
            SetSkillsDiscoveredText(skillList.GetListCount());
            discoverButton.SetCost(formula.GetSkillCost(skillList.GetListCount()));
            UpdateElixirButtons();
            discoveredSkillID = -1;
        }
    }

    public void DiscoverSkill()
    {
        // The button's purchase is only attempted when an undiscovered skill remains, so nothing
        // is charged when the pool is empty.
        if (skillDiscoverPool.Count > 0 && discoverButton.OnPurchase())
        {
            // The integer Random.Range excludes its upper bound, so the index always falls within
            // 0 to Count - 1.
            int randomSelection = (int)skillDiscoverPool[UnityEngine.Random.Range(0, skillDiscoverPool.Count)];
            skillDiscoverPool.Remove((SKILL)randomSelection);

            // Raises the level from 0 to 1, which marks the skill as discovered.
            skill.data.skill[randomSelection].level++;
            skill.Save();
            discoveredSkillID = randomSelection;
            discoverAnim.SetSkill(directory.Get(randomSelection));
            discoverAnim.OnAnimBegin(true);
        }
    }

    int GetRerollCost()
    {
        // For example, with 3 listed skills and two prices the index is min(2, 1) = 1; with 1
        // listed skill it is index 0.
        return rerollCost[Mathf.Min(skillList.GetListCount() - 1, rerollCost.Count - 1)];
    }

    /// <summary>
    /// Sum of the cost for each upgrade already paid, e.g. level 3 refunds cost(1)+cost(2); level 1
    /// came from the discovery.
    /// </summary>
    int GetRefundAmount(SKILL id)
    {
        int refundAmount = 0;
        // At level 0 or 1 the loop body never runs, so the refund is 0.
        for (int i = 1; i < skill.data.skill[(int)id].level; ++i)
        {
            refundAmount += (int)directory.Get(id).cost.GetValue(i);
        }

        return refundAmount;
    }

    public void RerollSkill(SKILL rerollID)
    {
        // The popup shows the refund and the ruby price; on confirm, the captured rerollID is
        // passed to OnRerollSkill.
        purchasePopup.SetPurchasePopup("Reroll Skill", "<b><color=red>Reroll Skill?</color> <i>Refund: <color=#ff00ff>" + GetRefundAmount(rerollID).ToString() + " Elixir</color></i></b>", GetRerollCost(), () =>
        {
            OnRerollSkill(rerollID);
        });
    }

    void OnRerollSkill(SKILL rerollID)
    {
        // A reroll needs at least one undiscovered skill to swap in; otherwise nothing is charged
        // or changed.
        if (skillDiscoverPool.Count > 0)
        {
            int rubyCost = GetRerollCost();
            GameData.resource.data.SpendRuby(rubyCost);
            GameData.resource.data.AddElixir(GetRefundAmount(rerollID));
            GameData.resource.Save();

            // The replacement is drawn before rerollID is returned to the pool, so the skill being
            // rerolled can't come straight back.
            int randomSelection = (int)skillDiscoverPool[UnityEngine.Random.Range(0, skillDiscoverPool.Count)];
            skillDiscoverPool.Add(rerollID);
            skillDiscoverPool.Remove((SKILL)randomSelection);

            // Level 0 returns the rerolled skill to the undiscovered state, which matches its
            // return to the pool.
            skill.data.skill[(int)rerollID].level = 0;
            skill.data.skill[randomSelection].level++;
            skill.Save();
            rerolledSkillID = (int)rerollID;
            discoveredSkillID = randomSelection;
            discoverAnim.SetSkill(directory.Get(randomSelection));
            discoverAnim.OnAnimBegin(true);
        }
    }

    private void Update()
    {
        // The R key fully resets skills, and only in development builds.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.R))
        {
            ResetSkills();
        }
    }
}

/*
 * Builds a vertical list of skill rows under a content RectTransform, one row for each skill whose
 * saved level is above zero, and keeps the rows so they can be found by skill id. Each new row is
 * placed one advance below the last, and the container grows to fit every row. Reset destroys all
 * rows and empties the list. RerollUI reloads an existing row in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SkillList : MonoBehaviour {
    [SerializeField] private GameObject skillUIprefab;
    [SerializeField] private RectTransform rectTransform;
    [SerializeField] private float advance = 100f;

    private List<SkillUI> list = new List<SkillUI>();

    /// <summary>
    /// Linear search that returns the first row with that id, or null if no row was added for it;
    /// RerollUI then does nothing.
    /// </summary>
    private SkillUI GetSkill(SKILL id) {
        foreach(var skill in list) {
            if (skill.id == id)
                return skill;
        }
        return null;
    }

    public int GetListCount() {
        return list.Count;
    }

    public void UpdateUpgradeButtons() {
        foreach(var skill in list) {
            skill.UpdateUpgradeButton();
        }
    }

    public void Reset() {
        foreach(var skill in list) {
            Destroy(skill.gameObject);
        }
        list.Clear();
    }

    public void LoadList(SkillDirectory directory, SkillsData data, UnityAction onUpgrade, UnityAction<SKILL> onReroll) {
        // The same index i is used for the saved skill data and for the directory lookup, covering
        // every index below NUM_SKILL.
        for (int i = 0; i < (int)SKILL.NUM_SKILL; i++) {
            if (data.skill[i].level > 0) {
                AddUI(directory.Get(i), data.skill[i], onUpgrade, onReroll);
            }
        }
    }

    public void RerollUI(SKILL id, SkillContent content, SkillData data, UnityAction onUpgrade, UnityAction<SKILL> onReroll) {
        SkillUI skillUI = GetSkill(id);
        if (skillUI) {
            skillUI.Load(content, data, onUpgrade, onReroll);
        }
    }

    public SkillUI AddUI(SkillContent content, SkillData data, UnityAction onUpgrade, UnityAction<SKILL> onReroll) {
        SkillUI skillUI = Instantiate(skillUIprefab, rectTransform).GetComponent<SkillUI>();
        // Position comes from the count before this row is added: with advance 100, the third row
        // (count 2) sits at y = -200.
        skillUI.transform.localPosition = new Vector3(0, list.Count * -advance);
        skillUI.transform.SetParent(rectTransform, false);
        skillUI.Load(content, data, onUpgrade, onReroll);
        list.Add(skillUI);
        // Height becomes count × advance, so three rows at 100 give 300.
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, list.Count * advance);
        return skillUI;
    }
}

/*
 * Stores one level per skill in an array indexed by SKILL value and persists it to one file. Load
 * repairs the array through CheckForUpdate so every slot holds a SkillData for GetLevel and Reset
 * to dereference.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class SkillData {
	public int level;
}

[System.Serializable]
public class SkillsData {
    public SkillData[] skill = new SkillData[(int)SKILL.NUM_SKILL];

    public SkillsData() {
        // Every slot is filled so a fresh instance never holds a null entry.
        for (int i = 0; i < skill.Length; i++) {
			skill[i] = new SkillData();
        }
    }

    public void CheckForUpdate() {
        if (skill.Length != (int)SKILL.NUM_SKILL) {
            // A resized array gains null slots, which the loop below fills.
            Array.Resize(ref skill, (int)SKILL.NUM_SKILL);
        }
		
		for(int i = 0; i < skill.Length; i++) {
			// Deserialization does not run the constructor, so nulls read from the file are also
			// replaced here.
			if(skill[i] == null) {
				skill[i] = new SkillData();
			}
		}
    }
	
	public int GetLevel(SKILL id) {
		return skill[(int)id].level;
	}
}

public class SkillDataManager {
	public  SkillsData data = new SkillsData();

    public static string filepath {
        get {
            return Application.persistentDataPath + "/skill.dat";
        }
    }

    //Start at level 0
	public void Reset() {
		// Zeroes levels in place and relies on every slot being non-null.
		for (int i = 0; i < data.skill.Length; i++) {
			data.skill[i].level = 0;
        }
	}

    public void Load() {
        if (File.Exists(filepath)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            FileStream file = File.OpenRead(filepath);

			//Try to load game data
            try {
                data = bf.Deserialize(file) as SkillsData;
                data.CheckForUpdate();
            } catch (Exception e) {
                Debug.Log("Failed to load Skills: " + e.Message);
                Reset();
            }
            file.Close();
        } else {
            File.Create(filepath).Dispose();
            Reset();
        }
    }

    public void Save() {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Open(filepath, FileMode.Create);
        bf.Serialize(file, data);
        file.Close();
    }
}

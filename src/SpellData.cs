/*
 * Keeps the equipped spell slots, each spell's level and unlock flags, all indexed by SPELL value,
 * and persists them to one file. SoftReset empties the slots and restores starting levels but
 * keeps unlocks and slot count; Reset also shrinks to a single empty slot and locks every spell
 * except Attack.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class SpellData {
    public List<SPELL> equippedSpells = new List<SPELL>();
    public int[] spellList = new int[(int)SPELL.NUM_SPELL];
    public bool[] spellUnlocked = new bool[(int)SPELL.NUM_SPELL];

	public void SoftReset() {
		//disable all spell slots
        for (int i = 0; i < equippedSpells.Count; i++) {
            // Slots stay in the list, so the slot count survives.
            equippedSpells[i] = SPELL.Null;
        }

		//remove all spell upgrades
        for (int i = 0; i < (int)SPELL.NUM_SPELL; i++) {
			// Every third id starts at level 1: ids 0 and 3 get 1, while ids 1, 2, 4 and 5 get 0.
			spellList[i] = (i%3 == 0 ? 1:0);
        }
	}

    public void Reset() {
		//enable attack and start it at level 1
        equippedSpells.Clear();
        equippedSpells.Add(SPELL.Null);

		//remove all spell upgrades
        for (int i = 0; i < (int)SPELL.NUM_SPELL; i++) {
			spellList[i] = (i%3 == 0 ? 1:0);
            spellUnlocked[i] = false;
        }
        // Attack is the only spell unlocked after a full reset.
        spellUnlocked[(int)SPELL.Attack] = true;
    }

    /// <summary>
    /// Does nothing, so loaded arrays keep the length they were saved with.
    /// </summary>
    public void Update() {
    }
	
	public int GetSpellLevel(SPELL id) {
		return spellList[(int)id];
	}
}

public class SpellDataManager {
    public SpellData data = new SpellData();

    public static string filepath {
        get {
            return Application.persistentDataPath + "/spell.dat";
        }
    }

    public void Reset() {
        data.Reset();
    }

    public void Update() {
        data.Update();
    }

    public void Load() {
        if (File.Exists(filepath)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            FileStream file = File.OpenRead(filepath);

			//Try to load game data
            try {
                data = bf.Deserialize(file) as SpellData;
                Update();
            } catch (Exception e) {
                Debug.Log("Failed to load Spells: " + e.Message);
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

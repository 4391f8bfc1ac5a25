/*
 * Manages the player's weapon inventory: a list of slots where null means empty, the index of the
 * equipped slot, and a discovered flag per weapon id, all persisted to one file. GameData reads
 * the equipped entry to look up weapon stats, so the equipped slot must hold a weapon. Removing a
 * weapon shifts later weapons forward and pads the end with null to keep the slot count, and slots
 * grow in steps of five up to MAX_SLOTS.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;

[System.Serializable]
public class WeaponData {
	public int id = -1;
	public int level;
	public bool isNew = false;
	public DateTime dateFound;

	/// <summary>
	/// Marks the weapon as new and stamps the local time.
	/// </summary>
	public void Discover(int id, int level) {
		this.id = id;
		this.level = level;
		isNew = true;
		dateFound = DateTime.Now;
	}
}

[System.Serializable]
public class WeaponsData {
	public static int MAX_ID = 20;
	public static int DEFAULT_SLOTS = 5;
	public static int UPGRADE_SLOTS = 5;
	public static int MAX_SLOTS = 25;

	public List<WeaponData> weaponList = new List<WeaponData>(DEFAULT_SLOTS);
	/// <summary>
	/// Indexed by weapon id, so ids run from 0 to MAX_ID - 1.
	/// </summary>
	public bool[] weaponDiscovered = new bool[MAX_ID];
	public int equippedSlot;

	public WeaponData GetEquippedWeapon() {
		return weaponList[equippedSlot];
	}

	public void RemoveWeapon(int slot) {
		// The equipped slot is never removed, which keeps GetEquippedWeapon pointing at a weapon.
		if(slot != equippedSlot) {
			weaponList.RemoveAt(slot);
			weaponList.Add(null);
			// With slot 3 equipped and slot 1 removed, the weapon moves to index 2, so
			// equippedSlot becomes 2.
			if(equippedSlot > slot){
				equippedSlot -= 1;
			}
		}
	}
	
	//Returns number of weapons discovered
    public int GetWeaponsDiscovered() {
        int weaponDiscovered = 0;
        for (int j = 0; j < this.weaponDiscovered.Length; j++) {
            if (this.weaponDiscovered[j])
                weaponDiscovered++;
        }
        return weaponDiscovered;
    }

    public int GetNumSlots() {
        return weaponList.Count;
    }

    public bool AddSlots() {
        // From 20 slots this grows to 25; at 25, 30 exceeds MAX_SLOTS and false is returned.
        if (GetNumSlots() + UPGRADE_SLOTS <= MAX_SLOTS) {
            for (int i = 0; i < DEFAULT_SLOTS; i++) {
                weaponList.Add(null);
            }
            return true;
        }
        else {
            return false;
        }
    }

    public bool IsMaxSlots() {
        return GetNumSlots() >= MAX_SLOTS;
    }

    public int GetEmptySlot() {
        for (int i = 0; i < weaponList.Count; i++) {
            if (weaponList[i] == null)
                return i;
        }
        // -1 means every slot is occupied.
        return -1;
    }

    public bool ContainsWeapon(int id) {
		for(int i =0 ; i < weaponList.Count; i++) {
			// Empty slots are skipped before reading id.
			if(weaponList[i] != null && weaponList[i].id == id)
				return true;
		}
		return false;
    }

    public void Update() {
    }

    public void Reset() {
        weaponList.Clear();
        for (int i = 0; i < DEFAULT_SLOTS; i++) {
			weaponList.Add(null);
        }
        for (int i = 0; i < weaponDiscovered.Length; i++) {
            weaponDiscovered[i] = false;
        }
		weaponList[0] = new WeaponData();
        weaponList[0].Discover(0, 1);
		// The starting weapon is owned but not flagged new.
		weaponList[0].isNew = false; 
        weaponDiscovered[0] = true;
        // Equips the starting weapon so GetEquippedWeapon works right after a reset.
        equippedSlot = 0;
    }
}

public class WeaponDataManager {
    public WeaponsData data = new WeaponsData();

    public static string filepath {
        get {
            return Application.persistentDataPath + "/weapon.dat";
        }
    }

    public void Update() {
        data.Update();
    }

    public void Reset() {
        data.Reset();
    }

    public void Load() {
        if (File.Exists(filepath)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            FileStream file = File.OpenRead(filepath);

            //Try to load game data
            try {
                data = bf.Deserialize(file) as WeaponsData;
                Update();
            } catch (Exception e) {
                Debug.Log("Failed to load Weapons: " + e.Message);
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

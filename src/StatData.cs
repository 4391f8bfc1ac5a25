/*
 * Stores each player stat's upgrade level and unlock flag in arrays indexed by STAT value, and
 * persists them to one file. SoftReset clears levels only, Reset also relocks everything but
 * Damage and FireRate, and Update repairs arrays read from an older file before use.
 */
using UnityEngine;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class StatData {
    /// <summary>
    /// GameData passes these levels to the stat directory to get base values.
    /// </summary>
    public int[] statLevel = new int[(int)STAT.NUM_STAT];
    public bool[] statUnlocked = new bool[(int)STAT.NUM_STAT];

	//Set Player Stats to their initial values
	public void SoftReset() {
		// Unlock flags are left as they are.
		for (int i = 0; i < (int)STAT.NUM_STAT; i++) {
			statLevel[i] = 0;
		}
	}
	//Set data to default non-upgraded values
    public void Reset() {
        for (int i = 0; i < (int)STAT.NUM_STAT; i++) {
            statLevel[i] = 0;
            statUnlocked[i] = false;
        }
        statUnlocked[(int)STAT.Damage] = true;
        statUnlocked[(int)STAT.FireRate] = true;
    }

    public void Update() {
        //check when new Player Stats has been added
        if (statUnlocked == null) {
            statUnlocked = new bool[(int)STAT.NUM_STAT];
            for (int i = 0; i < (int)STAT.NUM_STAT; i++) {
                statUnlocked[i] = false;
            }
            statUnlocked[(int)STAT.Damage] = true;
            statUnlocked[(int)STAT.FireRate] = true;
        }
        // Both arrays are resized together, but only when statLevel's length is off; new stats
        // come in at level 0 and locked.
        if (statLevel.Length != (int)STAT.NUM_STAT) {
            Array.Resize(ref statLevel, (int)STAT.NUM_STAT);
            Array.Resize(ref statUnlocked, (int)STAT.NUM_STAT);
        }
    }
}

public class StatDataManager {
    public StatData data = new StatData();

    public static string filepath {
        get {
            return Application.persistentDataPath + "/stat.dat";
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
                data = bf.Deserialize(file) as StatData;
                // Inside the try, so an exception while repairing also falls back to Reset.
                Update();
            } catch (Exception e) {
                Debug.Log("Failed to load Stats: " + e.Message);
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

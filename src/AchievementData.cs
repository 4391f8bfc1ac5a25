/*
 * Keeps the per-achievement progress counters and an unlock flag, and persists them with
 * BinaryFormatter to one file in the persistent data folder. Load either restores the file and
 * resizes the counters to the current achievement count, or falls back to Reset when the file is
 * missing or cannot be read.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class AchievementData {
	public bool unlocked = false;

	public int[] achievement = new int[(int)ACHIEVEMENT.NUM_ID];

	public void CheckForUpdate() {
		// Counters read from a file with fewer achievement ids gain zeroed entries at the end, and
		// extra entries are dropped.
		if (achievement.Length != (int)ACHIEVEMENT.NUM_ID) {
			Array.Resize(ref achievement, (int)ACHIEVEMENT.NUM_ID);
		}
	}
}

public class AchievementDataManager {

    public static string filepath {
        get {
            return Application.persistentDataPath + "/achievements.dat";
        }
    }

    public AchievementData data = new AchievementData();

	public void Reset() {
		// Resizing first makes the loop below clear exactly one counter per current id.
		data.CheckForUpdate();
		for (int i = 0; i < data.achievement.Length; i++) {
			data.achievement[i] = 0;
		}
		data.unlocked = false;
	}

    public void Load() {
		if (File.Exists(filepath)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            FileStream file = File.OpenRead(filepath);

			//Try to load game data
            try {
                data = bf.Deserialize(file) as AchievementData;
				data.CheckForUpdate();
            } catch (Exception e) {
                Debug.Log("Failed to load Achievements: " + e.Message);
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
        // FileMode.Create truncates, so each save replaces the whole file.
        FileStream file = File.Open(filepath, FileMode.Create);
        bf.Serialize(file, data);
        file.Close();
    }
}

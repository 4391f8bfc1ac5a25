/*
 * Holds lifetime gameplay counters such as quests, prestiges, shots and kills, and persists them
 * to one file. Reset zeroes every counter except maxStage and cumulativeStage, which start at 1.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class StatisticData {

	public int questsCompleted; //Player Quests
	public int prestigeCount; //Player Prestiges
	public int maxStage; //Player highest stage reached
	/// <summary>
	/// GameData treats 0 here as unset and rebuilds it from stage, maxStage and prestigeCount on
	/// wake.
	/// </summary>
	public int cumulativeStage;

	public int shotsFired; //Bullets Fired
	public int shotsCrit; //Bullet Critical
	public int shotsLanded; //Shot landed on enemy
	public int spellsCasted; //Spells casted
	public int damageDealt;
	public int mobsKilled;
	public int bossesKilled;
	public int statsUpgraded;
}

public class StatisticDataManager {
	public StatisticData data = new StatisticData();

	public static string filepath {
		get {
			return Application.persistentDataPath + "/statistic.dat";
		}
	}

    public void Reset() {
		data.questsCompleted = 0;
		data.prestigeCount = 0;
		data.maxStage = 1;
		// Starting at 1 instead of 0 keeps GameData's rebuild from running on a reset save.
		data.cumulativeStage = 1;
		data.shotsFired = 0;
		data.shotsCrit = 0;
		data.shotsLanded = 0;
		data.spellsCasted = 0;
		data.damageDealt = 0;
		data.mobsKilled = 0;
		data.bossesKilled = 0;
		data.statsUpgraded = 0;
    }

    /// <summary>
    /// Empty, so a loaded file is used as read.
    /// </summary>
    public void Update() {
    }

    public void Load() {
        if (File.Exists(filepath)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            FileStream file = File.OpenRead(filepath);

			//Try to load game data
            try {
                data = bf.Deserialize(file) as StatisticData;
                Update();
            } catch (Exception e) {
                Debug.Log("Failed to load Statistics: " + e.Message);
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

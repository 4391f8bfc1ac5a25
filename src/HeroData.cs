/*
 * Stores owned heroes by id with their level, new flag and discovery date, plus a fixed list of
 * equip slots, and persists both to one file. The constructor and Reset build the same starting
 * slot layout, and GameData's GetHeroStat reads heroList levels from here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class HeroData {
	public int level;
	public bool isNew = false;
	public DateTime dateFound;
}

[System.Serializable]
public class HeroesData {
	/// <summary>
	/// Two slots per hero quality value.
	/// </summary>
	public static int NUM_SLOTS = (int)HERO_QUALITY.NUM_QUALITY * 2;
	public List<int> equippedHeroes = new List<int>();
	public Dictionary<int, HeroData> heroList = new Dictionary<int, HeroData>();

	public HeroesData() {
		equippedHeroes.Clear();
		// Slot 0 starts at -1 and every other slot at -2.
		for(int i = 0; i < NUM_SLOTS; i++)
			equippedHeroes.Add(-2);
		equippedHeroes[0] = -1;
	}
}

public class HeroDataManager {
	public HeroesData data = new HeroesData();

	public static string filepath {
		get {
			return Application.persistentDataPath + "/hero.dat";
		}
	}
	
	//Start at original state
	public  void Reset() {
		// Rebuilds the slots at the current NUM_SLOTS length, whatever length the previous list
		// had.
		data.equippedHeroes.Clear();
		for(int i = 0; i < HeroesData.NUM_SLOTS; i++)
			data.equippedHeroes.Add(-2);
		data.equippedHeroes[0] = -1;
		data.heroList.Clear();
	}

	//Load hero from file
	public void Load() {
		if (File.Exists(filepath)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            FileStream file = File.OpenRead(filepath);

			//Try to load game data
            try {
                data = bf.Deserialize(file) as HeroesData;
            } catch (Exception e) {
                Debug.Log("Failed to load Heroes: " + e.Message);
                Reset();
            }
            file.Close();
        } else {
            File.Create(filepath).Dispose();
            Reset();
        }
	}
	//Save hero to file
	public  void Save() {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Open(filepath, FileMode.Create);
        bf.Serialize(file, data);
        file.Close();
	}
}

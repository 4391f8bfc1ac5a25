/*
 * Holds a fixed number of quest slots plus unlocked, viewed and completed flags, and persists them
 * to one file. Load resizes a read array to MAX_QUESTS, while Reset replaces it with fresh quest
 * objects.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class QuestData {
	
	[System.Serializable]
	public class Quest {
		public QUEST id = QUEST.NULL;
		public int countOffset;
		public int count;
		public int reward;
		public bool completed;
	}
	
	public bool unlocked = false;
	public bool viewed = false;
	public bool completed = false;
	
	public static int MAX_QUESTS = 3;
	/// <summary>
	/// Built with null entries; only Reset fills every slot with a Quest.
	/// </summary>
	public Quest[] quest = new Quest[MAX_QUESTS];
	
	public void CheckForUpdate() {
		if (quest.Length != MAX_QUESTS) {
			// Array.Resize pads with null, so slots added here hold no Quest until Reset or other
			// code fills them.
			Array.Resize(ref quest, MAX_QUESTS);
		}
    }
}

public class QuestDataManager {
	public QuestData data = new QuestData();

    public static string filepath {
        get {
            return Application.persistentDataPath + "/quests.dat";
        }
    }
	
	public void Reset() {
		// A new array rather than clearing in place, so the length matches MAX_QUESTS even if the
		// old array did not.
		data.quest = new QuestData.Quest[QuestData.MAX_QUESTS];
		for(int i = 0; i < data.quest.Length; i++){
			// The id keeps its QUEST.NULL default.
			data.quest[i] = new QuestData.Quest() {
				countOffset = 0,
				count = 0,
				completed = false
			};
		}
		data.unlocked = data.viewed = data.completed = false;
    }

    public void Load() {
        if (File.Exists(filepath)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            FileStream file = File.OpenRead(filepath);

			//Try to load game data
            try {
                data = bf.Deserialize(file) as QuestData;
                data.CheckForUpdate();
            } catch (Exception e) {
                Debug.Log("Failed to load Quests: " + e.Message);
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

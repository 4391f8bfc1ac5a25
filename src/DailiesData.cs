/*
 * Tracks per-day state (the next reset time, a free summon flag, quest generation, remaining ruby
 * ads and attendance) and persists it to its own file. OnDailyReset clears the per-day flags and
 * schedules the following reset, and Reset also clears attendance progress before calling it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class DailiesData {
	public static int resetHour = 8;
	public static int numRubyAds = 3;
	public DateTime nextReset;
	public bool freeSummoned;
	public bool generatedQuests;

	/// <summary>
	/// Refilled to numRubyAds by every OnDailyReset.
	/// </summary>
	public int rubyAds = numRubyAds;

	public bool attendanceUnlocked;
	public bool claimedAttendance;
	public int attendanceStreak;

	//Called when daily quests resets
	public void OnDailyReset() {
		// Scheduled from the current time, not from the previous nextReset, so missed days are not
		// counted.
		nextReset = GetNextTime(DateTime.Now);
		freeSummoned = false;
		generatedQuests = false;
		claimedAttendance = false;
		rubyAds = numRubyAds;
	}

	//Return time until the day reset in time span
	public TimeSpan GetTimeTillNextReset() {
		// Becomes negative once the reset time has passed.
		return nextReset - DateTime.Now;
	}

	/// <summary>
	/// At 07:30 this returns 08:00 the same day; at 08:00 or later it returns 08:00 the next day,
	/// since only hours below resetHour stay on the same date.
	/// </summary>
	public static DateTime GetNextTime(DateTime lastActivity) {
		//same day at reset hour
		if (lastActivity.Hour < resetHour)
			return (lastActivity.Date).AddHours(resetHour);

		//next day at reset hour
		return ((lastActivity.Date).AddDays(1)).AddHours(resetHour);
	}
}

public class DailiesDataManager {
	public DailiesData data = new DailiesData();
	
	public static string filepath {
		get {
			return Application.persistentDataPath + "/dailies.dat";
		}
	}

	//Start at original state
	public  void Reset() {
		data.attendanceUnlocked = false;
		data.attendanceStreak = 0;
		data.OnDailyReset();
	}
	
	//Load from file
	public void Load() {
		if (File.Exists(filepath)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            FileStream file = File.OpenRead(filepath);

			//Try to load game data
            try {
                data = bf.Deserialize(file) as DailiesData;
            } catch (Exception e) {
                Debug.Log("Failed to load Dailies: " + e.Message);
                Reset();
            }
            file.Close();
        } else {
            File.Create(filepath).Dispose();
            Reset();
        }
	}
	//Save to file
	public  void Save() {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Open(filepath, FileMode.Create);
        bf.Serialize(file, data);
        file.Close();
	}
}

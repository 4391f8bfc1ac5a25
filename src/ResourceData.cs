/*
 * Tracks the current stage and five currencies, each as a balance, a lifetime total earned and a
 * total spent or opened, plus per-tab unlock flags, and persists them to one file. Each Add method
 * raises balance and total together, and each Spend or Open method lowers the balance while
 * raising the spent counter, so balance equals total minus spent while only these methods and
 * Reset change them. Load repairs the tab array through Update before use.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class ResourceData {
	public int stage = 1;

	/// <summary>
	/// Adding 100 then spending 30 leaves gold 70, totalGold 100 and goldSpent 30.
	/// </summary>
	public int gold;
	public int goldSpent;
	public int totalGold;

	public int crate;
	public int crateOpened;
	public int totalCrate;

	public int ticket;
	public int ticketSpent;
	public int totalTicket;

	public int elixir;
	public int elixirSpent;
	public int totalElixir;

	public int ruby;
	public int rubiesSpent;
	public int totalRubies;

	/// <summary>
	/// Indexed by MENU_TAB value.
	/// </summary>
	public bool[] tabUnlocked = new bool[(int)MENU_TAB.NUM_IDS];

	public void AddGold(int gold) {
		this.gold += gold;
		totalGold += gold;
	}

	/// <summary>
	/// No balance check is made; callers must confirm enough gold is held or the balance goes below
	/// zero.
	/// </summary>
	public void SpendGold(int gold) {
		this.gold -= gold;
		goldSpent += gold;
	}

	public void AddCrate(int crate) {
		this.crate += crate;
		totalCrate += crate;
	}

	public void OpenCrate(int crate) {
		this.crate -= crate;
		crateOpened += crate;
	}

	public void AddTicket(int ticket) {
		this.ticket += ticket;
		totalTicket += ticket;
	}

	public void SpendTicket(int ticket) {
		this.ticket -= ticket;
		ticketSpent += ticket;
	}

	public void AddElixir(int elixir) {
		this.elixir += elixir;
		totalElixir += elixir;
	}

	public void SpendElixir(int elixir) {
		this.elixir -= elixir;
		elixirSpent += elixir;
	}

	public void AddRuby(int ruby) {
		this.ruby += ruby;
		totalRubies += ruby;
	}

	public void SpendRuby(int ruby) {
		this.ruby -= ruby;
		rubiesSpent += ruby;
	}
	
	public void Reset() {
		stage = 1;
		gold = goldSpent = totalGold = 0;
		crate = crateOpened = totalCrate = 0;
		ticket = ticketSpent = totalTicket = 0;
		elixir = elixirSpent = totalElixir = 0;
		ruby = rubiesSpent = totalRubies = 0;
		for (int i = 0; i < (int)MENU_TAB.NUM_IDS; i++) {
			tabUnlocked[i] = false;
		}
	}

	public void Update() {
		//check when new tab has been added
        if (tabUnlocked == null) {
            tabUnlocked = new bool[(int)MENU_TAB.NUM_IDS];
            for (int i = 0; i < (int)MENU_TAB.NUM_IDS; i++) {
                tabUnlocked[i] = false;
            }
        }
        if (tabUnlocked.Length != (int)MENU_TAB.NUM_IDS) {
            // Tabs added since the file was written come in locked, because resizing pads with
            // false.
            Array.Resize(ref tabUnlocked, (int)MENU_TAB.NUM_IDS);
        }
	}
}

public class ResourceDataManager {

    public static string filepath {
        get {
            return Application.persistentDataPath + "/resource.dat";
        }
    }

    public ResourceData data = new ResourceData();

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
                data = bf.Deserialize(file) as ResourceData;
                // Runs inside the try, so a failing repair also falls back to Reset.
                Update();
            } catch (Exception e) {
                Debug.Log("Failed to load Resources: " + e.Message);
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

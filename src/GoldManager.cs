/*
 * Spawns gold and crate pickups and credits them when they are collected. Its static methods act
 * on the single instance set in Awake and do nothing when no instance exists. The prefab, pool and
 * audio arrays are indexed by the Resource value. Load must run before any drops so that the
 * stage's gold multiplier and crate allowance are set.
 */
using UnityEngine;
using TMPro;

public class GoldManager : MonoBehaviour
{
    static GoldManager instance;

    [SerializeField]
    GameObject[] pickupPrefab = new GameObject[5];
    [SerializeField]
    ObjectPool[] pickupPool = new ObjectPool[5];
    [SerializeField]
    TextMeshProUGUI goldText;
    [SerializeField]
    AudioSourceComponent[] pickupAudio = new AudioSourceComponent[5];
    public static int crateDrops = 0;
    float goldMultiplier = 1;

    void Awake()
    {
        instance = this;
    }

    public void Load()
    {
        UpdateGoldText();
        goldMultiplier = GameData.GetSkillStat(SKILL.Gold_Multiplier);
        // Allows one crate on every fifth stage that is at or past the best stage reached: stage
        // 10 with a best of 10 allows 1, and with a best of 12 allows 0.
        crateDrops = (GameData.resource.data.stage % 5 == 0 && GameData.resource.data.stage >= GameData.statistic.data.maxStage) ? 1 : 0;
    }

    void GenerateResource(Vector3 position, Resource resource, int value)
    {
        ObjectPool pool = pickupPool[(int)resource];
        // When no pool is set for that resource, the prefab is instantiated under this object
        // instead.
        GameObject spawned = (pool) ? pool.Instantiate(position, Quaternion.identity) : Instantiate(pickupPrefab[(int)resource], position, Quaternion.identity, transform);
        spawned.GetComponent<Coin>().SetValue(value);
    }

    public void GenerateGold(Vector3 position, int goldValue)
    {
        // The result is truncated, so 7 gold with a 1.5 multiplier gives 10.
        GenerateResource(position, Resource.GOLD, (int)(goldValue * goldMultiplier));
    }

    public void GenerateCrate(Vector3 position, int crateValue)
    {
        GenerateResource(position, Resource.CRATE, crateValue);
    }

    public static void GeneratePickup(Vector3 position, Resource resource, int value)
    {
        if (instance && value > 0)
        {
            switch (resource)
            {
                case Resource.GOLD: instance.GenerateGold(position, value); break;
                case Resource.CRATE:
                    {
                        if (crateDrops > 0)
                        {
                            // A crate always carries value 1, whatever value was passed, and uses
                            // up one of the stage's crate drops.
                            instance.GenerateCrate(position, 1);
                            crateDrops--;
                        }
                        break;
                    }
            }
        }
    }

    public void UpdateGoldText()
    {
        goldText.text = GameData.resource.data.gold.ToString();
    }

    void PickupGold(int goldValue)
    {
        GameData.resource.data.AddGold(goldValue);
        UpdateGoldText();
    }

    //pickup
    public static void Pickup(Resource resource, int value)
    {
        // Gold and crates are credited here; every resource plays its pickup sound.
        if (instance)
        {
            if (resource == Resource.GOLD) instance.PickupGold(value);
            if (resource == Resource.CRATE) GameData.resource.data.AddCrate(value);
            instance.pickupAudio[(int)resource].Play();
        }
    }
}

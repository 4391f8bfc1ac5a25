/*
 * Maps a hero id to its directory node, using the id directly as a list index, and reads stats
 * from the HeroContent on that node's content object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroDirectory : MonoBehaviour
{
    [SerializeField]
    List<HeroDirectoryNode> node = new List<HeroDirectoryNode>();

    public HeroDirectoryNode Get(int id) {
        return node[id];
    }

    public List<UpgradableAttribute> GetStatList(int id) {
        return Get(id).content.GetComponent<HeroContent>().statList;
    }

    public UpgradableAttributeValue GetStat(int id, string statName) {
        return Get(id).content.GetComponent<HeroContent>().GetStat(statName);
    }
}

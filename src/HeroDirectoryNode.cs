using UnityEngine;

/// <summary>
/// content carries the HeroContent shown in the menus; prefab is the hero in battle.
/// </summary>
[System.Serializable]
public class HeroDirectoryNode
{
    public GameObject content;
    public GameObject prefab;
}

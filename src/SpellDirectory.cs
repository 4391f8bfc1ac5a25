/*
 * Holds up to fifteen spell nodes, indexed by int or by SPELL cast to int, and exposes each
 * spell's stat list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpellDirectory : MonoBehaviour
{
    [SerializeField]
    SpellDirectoryNode[] node = new SpellDirectoryNode[15];

    public SpellDirectoryNode Get(int id)
    {
        return node[id];
    }

    public SpellDirectoryNode Get(SPELL id)
    {
        return node[(int)id];
    }

    public List<UpgradableAttribute> GetAttributeList(SPELL id)
    {
        return Get(id).content.statList;
    }
}

/// <summary>
/// A struct, so the directory's fresh array already holds entries whose id can be stamped.
/// </summary>
[System.Serializable]
public struct StatDirectoryNode
{
    public STAT id;
    public StatContent content;
}

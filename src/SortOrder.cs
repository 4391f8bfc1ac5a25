/// <summary>
/// The comparers multiply by the value, so the two directions are -1 and 1; Null is no sort.
/// </summary>
public enum SortOrder
{
    Ascending = -1,
    Null = 0,
    Descending = 1
}

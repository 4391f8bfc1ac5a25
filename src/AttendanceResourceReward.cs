using UnityEngine;

/// <summary>
/// One day of the attendance calendar: a fixed amount of one resource.
/// </summary>
public class AttendanceResourceReward : MonoBehaviour
{
    [SerializeField]
    private Resource resource;
    [SerializeField]
    protected int count;
    [SerializeField]
    private GameObject claimedGo;
    [SerializeField]
    private GameObject todayGo;

    public Resource GetResource()
    {
        return resource;
    }

    public int GetCount()
    {
        return count;
    }

    public void SetState(bool claimed, bool today)
    {
        claimedGo.SetActive(claimed);
        todayGo.SetActive(today);
    }
}

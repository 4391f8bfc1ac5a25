using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of tab buttons over content panels of the same index; one panel shows at a time and its
/// button is not interactable.
/// </summary>
public class TabsHandler : MonoBehaviour
{
    [SerializeField]
    protected Button[] tabList;
    [SerializeField]
    private GameObject[] tabContent;
    private int currentTab = -1;

    /// <summary>
    /// Opens the first tab whose button is shown, unless a tab was already set.
    /// </summary>
    protected virtual void Start()
    {
        for (int i = 0; currentTab < 0 && i < tabList.Length; i++)
        {
            if (tabList[i].gameObject.activeInHierarchy)
            {
                SetTab(i);
            }
        }
    }

    public void SetTab(int tab)
    {
        currentTab = tab;
        for (int i = 0; i < tabList.Length; i++)
        {
            tabList[i].interactable = i != tab;
            tabContent[i].SetActive(i == tab);
        }
    }
}

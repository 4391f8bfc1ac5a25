/*
 * Shows bubbleGo only while the stored notification count is above zero; Awake starts it at zero.
 * Subtracting can push the count negative, and the bubble stays hidden until enough additions
 * bring it back above zero.
 */
using UnityEngine;

public class NotificationBubble : MonoBehaviour
{
    [SerializeField] private GameObject bubbleGo;

    int count = 0;

    protected virtual void Awake()
    {
        SetNotificationCount(0);
    }

    public void SetNotificationCount(int count)
    {
        this.count = count;
        if (count > 0)
        {
            if (!bubbleGo.activeInHierarchy)
            {
                bubbleGo.SetActive(true);
            }
        }
        else
        {
            if (bubbleGo.activeInHierarchy)
            {
                bubbleGo.SetActive(false);
            }
        }
    }

    public void AddNotificationCount()
    {
        SetNotificationCount(count + 1);
    }

    public void SubtractNotificationCount()
    {
        SetNotificationCount(count - 1);
    }
}

using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Unlock animation for one item of the shop, played by the UnlockAnimQueue: the item is lifted
/// above the overlay, the Animator's "Unlock" trigger plays the effect, and the clip's events call
/// OnAnimPreEnd and then OnClose, which puts the item back and plays the next.
/// </summary>
public abstract class GameObjectUnlockAnim<T> : UnlockAnim where T : Component
{
    [SerializeField]
    protected UnityEvent onAnimPreEnd = new UnityEvent();
    [SerializeField]
    private Transform overlay;
    [SerializeField]
    private Transform effect;
    [SerializeField]
    private AudioSourceComponent audioSource;

    protected T unlock;
    protected UnlockAnimQueue unlockAnimQueue;

    private Transform parent;
    private int siblingIndex;
    private Vector3 localPosition;

    public void Play(T unlock, UnlockAnimQueue unlockAnimQueue)
    {
        this.unlock = unlock;
        this.unlockAnimQueue = unlockAnimQueue;
        OnAnimBegin(false);
    }

    protected override void BeginAnim()
    {
        UnlockBeginAnim();
    }

    protected virtual void UnlockBeginAnim()
    {
        // The item keeps its place on screen while it sits above the overlay.
        Transform item = unlock.transform;
        parent = item.parent;
        siblingIndex = item.GetSiblingIndex();
        localPosition = item.localPosition;
        Vector3 position = item.position;
        item.SetParent(overlay, false);
        item.SetAsLastSibling();
        item.position = position;
        unlock.gameObject.SetActive(true);

        effect.position = position;
        GetComponent<Animator>().SetTrigger("Unlock");
        audioSource.Play();
        SaveUnlock();
    }

    /// <summary>
    /// An animation event near the clip's end.
    /// </summary>
    protected virtual void OnAnimPreEnd()
    {
        onAnimPreEnd.Invoke();
    }

    protected abstract void SaveUnlock();

    /// <summary>
    /// An animation event at the clip's end.
    /// </summary>
    public override void OnClose()
    {
        unlock.transform.SetParent(parent, false);
        unlock.transform.SetSiblingIndex(siblingIndex);
        unlock.transform.localPosition = localPosition;
        base.OnClose();
        unlockAnimQueue.OnAnimClosed();
    }
}

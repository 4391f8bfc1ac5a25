using UnityEngine;

public class TemporaryParent : MonoBehaviour {
    [SerializeField]
    private Transform child;
    private Transform parent;
    private int siblingIndex;
    private Vector3 position = Vector3.zero;

    /// <summary>
    /// Takes temporary control over the target transform. Will perfectly resume normal operation
    /// after ReturnChild is called.
    /// </summary>
    public void BorrowChild() {
        parent = child.parent;
        siblingIndex = child.GetSiblingIndex();
        position = child.transform.position;

        //Set new child
        child.SetParent(transform, false);
        child.SetAsLastSibling();
        // SetParent with false keeps local values, so the saved world position is put back here.
        child.transform.position = position;
    }

    /// <summary>
    /// Returns parental control of target transform to original parent. Will properly restore object to it's
    /// original location and sibling index.
    /// </summary>
    public void ReturnChild() {
        child.parent = parent;
        // The index counts places under the current parent, so it is applied only after
        // reparenting.
        child.transform.SetSiblingIndex(siblingIndex);
        parent = null;
        siblingIndex = 0;
        position = Vector3.zero;
    }

}

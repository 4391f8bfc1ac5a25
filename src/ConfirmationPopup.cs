using UnityEngine;
using UnityEngine.Events;
using TMPro;

/// <summary>
/// A yes/no popup: "Yes" runs the action given last, "No" just closes.
/// </summary>
public class ConfirmationPopup : MonoBehaviour
{
    [SerializeField]
    private CanvasEvents canvasEvent;
    [SerializeField]
    private TextMeshProUGUI headerText;
    [SerializeField]
    private TextMeshProUGUI descText;
    private UnityAction onConfirm;

    public void SetConfirmationPopup(string header, string desc, UnityAction onConfirm)
    {
        headerText.text = header;
        descText.text = desc;
        this.onConfirm = onConfirm;
        canvasEvent.Enable();
    }

    public bool IsOpen()
    {
        return canvasEvent.IsEnabled();
    }

    /// <summary>
    /// The popup closes before the action runs, so the action may open it again.
    /// </summary>
    public void OnConfirm()
    {
        UnityAction action = onConfirm;
        OnClose();
        if (action != null) action();
    }

    public void OnClose()
    {
        onConfirm = null;
        canvasEvent.Disable();
    }
}

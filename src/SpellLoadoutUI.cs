/*
 * Represents one loadout slot, holding the equipped spell ID and the slot index. It forwards
 * pointer enter and exit to callbacks with that index, and locking disables the slot's Button and
 * EventTrigger and shows a lock overlay.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpellLoadoutUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private GameObject lockChild;
    public SPELL id;
    public int slotNo;

    private bool locked;

    private UnityAction<int> PointerEnter;
    private UnityAction<int> PointerExit;

    private void Awake()
    {
        lockChild.SetActive(false);
    }

    public bool IsLocked()
    {
        return locked;
    }

    /// <summary>
    /// Needs a Button and an EventTrigger on the same object.
    /// </summary>
    public void SetLocked(bool locked)
    {
        this.locked = locked;

        Button button = GetComponent<Button>();
        EventTrigger eventTrigger = GetComponent<EventTrigger>();

        button.enabled = !locked;
        eventTrigger.enabled = !locked;
        lockChild.SetActive(locked);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Null-conditional, so hovering before CreateEventTriggers does nothing.
        PointerEnter?.Invoke(slotNo);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        PointerExit?.Invoke(slotNo);
    }

    /// <summary>
    /// Each call adds another BeginDrag entry, while the enter and exit callbacks replace earlier
    /// ones.
    /// </summary>
    public void CreateEventTriggers(UnityAction<BaseEventData> BeginDrag, UnityAction<int> OnEnter, UnityAction<int> OnExit)
    {
        EventTrigger eventTrigger = GetComponent<EventTrigger>();

        EventTrigger.Entry beginDrag = new EventTrigger.Entry();
        beginDrag.eventID = EventTriggerType.BeginDrag;
        beginDrag.callback.AddListener(BeginDrag);
        eventTrigger.triggers.Add(beginDrag);

        this.PointerEnter = OnEnter;
        this.PointerExit = OnExit;
    }
}

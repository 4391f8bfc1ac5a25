/*
 * One loadout slot. It shows an icon copied from a hero's content prefab and a lock overlay, and
 * it reports pointer enter and exit to the callbacks it was given, using its own slotNo.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HeroLoadoutUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Set to -1 whenever the slot shows no hero.
    /// </summary>
    public int id = -1;
    [SerializeField] private float iconSize = 100;
    public int slotNo;

    [SerializeField] private GameObject lockGo;
    private bool locked = false;

    private GameObject child;
    
    private UnityAction<int> PointerEnter;
    private UnityAction<int> PointerExit;
    
    private void Awake()
    {
        lockGo.SetActive(false);
    }

    public bool IsLocked()
    {
        return locked;
    }

    /// <summary>
    /// Turning off the Button and the EventTrigger blocks clicks and drag starts on a locked slot;
    /// pointer enter and exit still arrive through the interface methods.
    /// </summary>
    public void SetLocked(bool locked)
    {
        this.locked = locked;
        Button b = GetComponent<Button>();
        EventTrigger e = GetComponent<EventTrigger>();

        b.enabled = !locked;
        e.enabled = !locked;
        lockGo.SetActive(locked);
    }
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (PointerEnter != null)
        {
            PointerEnter(slotNo);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (PointerExit != null)
        {
            PointerExit(slotNo);
        }
    }

    /// <summary>
    /// Each call adds another click listener and another BeginDrag entry, but replaces the enter
    /// and exit callbacks.
    /// </summary>
    public void CreateEventTriggers(UnityAction OnClick, UnityAction<BaseEventData> BeginDrag, UnityAction<int> OnEnter, UnityAction<int> OnExit)
    {
        // Create event triggers for clicking and dragging
        GetComponent<Button>().onClick.AddListener(OnClick);

        EventTrigger eventTrigger = GetComponent<EventTrigger>();
        EventTrigger.Entry entryDrag = new EventTrigger.Entry();
        entryDrag.eventID = EventTriggerType.BeginDrag;
        entryDrag.callback.AddListener((eventData) => { BeginDrag(eventData); });
        eventTrigger.triggers.Add(entryDrag);

        PointerEnter = OnEnter;
        PointerExit = OnExit;
    }

    public void SetHeroContent(HeroContent hc)
    {
        if (hc)
        {
            id = hc.id;

            // Destroy previous child if it exists
            if (child)
            {
                Destroy(child.gameObject);
            }

            // The copy is scaled by iconSize/100, so 100 keeps its size and 80 gives 0.8. Putting
            // it at sibling index 1 places it second among the slot's children.
            child = Instantiate(hc.gameObject, transform, false);
            child.transform.localPosition = new Vector3(0, 0, 0);

            child.transform.localScale = new Vector3(iconSize / 100f, iconSize / 100f, 1);
            child.transform.SetSiblingIndex(1);

        }
        else
        {
            // A null content clears the slot id and removes the shown copy.
            id = -1;
            Destroy(child);
        }
    }
}

/*
 * Runs the hero tab of the shop. LoadTab reads saved hero data, builds a list card for each owned
 * hero, and fills each loadout slot from equippedHeroes. In that list a hero id means the slot is
 * filled, -1 means empty and unlocked, and anything below -1 means locked. Pointer callbacks from
 * the cards and slots set the shared fields dragging, draggedID, hoveredSlot and cancelHero, and
 * Update resolves them when the pointer is released, which equips, swaps or unequips a hero and
 * saves. Summons are written to data at once by QueueSummon, but their cards only appear when
 * UpdateHeroList runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


public class HelperTab : ShopTab
{
    [SerializeField] private HeroInfoPanel heroInfoPanel;
    [SerializeField] private GameObject HeroDirectoryPrefab;
    /// <summary>
    /// Taken from the directory prefab, this maps a hero id to its content prefab, which is the
    /// source for every card, slot icon, drag copy and info view.
    /// </summary>
    private HeroDirectory directory;
    private HeroDataManager hero;

    [SerializeField] private GameObject draggedHelper;
    private bool dragging;

    [SerializeField] private GameObject heroCancel;
    private bool cancelHero = false;

    [SerializeField] private HeroUIList heroList;
    [SerializeField] private HeroLoadoutManager heroLoadout;
    [SerializeField] private ScrollRect scroll;

    [SerializeField] private PurchasePopup purchasePopup;

    /// <summary>
    /// This is -1 whenever no drag is in progress.
    /// </summary>
    private int draggedID = -1;
    [SerializeField] private Button[] sortButton = new Button[6];
    /// <summary>
    /// The price of the next slot, indexed by the number of unlocked slots minus one (see
    /// GetHeroSlotCost).
    /// </summary>
    [SerializeField] private List<int> slotCost = new List<int>();

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private HeroTabAudioClips heroTabAudio = new HeroTabAudioClips();

    
    /// <summary>
    /// The loadout slot under the pointer during a drag, or -1 when there is none.
    /// </summary>
    private int hoveredSlot = -1;

    // press and hold vars
    [SerializeField] private DragGesture dragGesture;
    [SerializeField] private GameObject tapGesture;
    private Coroutine pressAndHold;
    /// <summary>
    /// How many seconds a list card must be held before a drag starts.
    /// </summary>
    [SerializeField] private float pressAndHoldTime = 1;

    /// <summary>
    /// Holds the ids summoned since the last UpdateHeroList call; one id may appear several times.
    /// </summary>
    private Queue<int> summonQueue = new Queue<int>();

    public override void LoadTab()
    {
        base.LoadTab();
        // hero and directory must be set before any other method here runs, because all of them
        // read one or both.
        hero = GameData.hero;
        
        // initialize directory
        directory = HeroDirectoryPrefab.GetComponent<HeroDirectory>();
        
        // Load hero data
        foreach (int heroId in hero.data.heroList.Keys)
        {
            // AddHeroUI skips negative ids.
            AddHeroUI(heroId);
        }
        
        // If hero is equipped add to hero loadout
        for (int i = 0; i < hero.data.equippedHeroes.Count; i++)
        {
            int heroId = hero.data.equippedHeroes[i];

            // An id that is not in heroList also goes to the else branch, where it shows as an
            // empty unlocked slot.
            if (heroId >= 0 && hero.data.heroList.ContainsKey(heroId))
            {
                heroLoadout.SetHero(i, directory.Get(heroId).content.GetComponent<HeroContent>());
                heroList.Get(heroId).SetEquipped(true);
            }
            else
            {
                // The third argument locks the slot when the stored value is below -1.
                heroLoadout.SetHero(i, null, heroId < -1);
            }
        }

        heroLoadout.CreateEventTriggers(OnHeroIcon, OnHeroBeginDrag, OnHeroLoadoutEnter, OnHeroLoadoutExit);

        // Setup hero info panel
        SelectHero(-1);

        // Setup default sorting
        SortByRarity();

        dragGesture.gameObject.SetActive(true);
        // The drag hint is shown only when the player owns heroes but has none equipped; the tap
        // hint is shown only when the player owns no heroes.
        dragGesture.SetEnabled(!heroList.IsEmpty() && heroLoadout.IsEmpty());
        tapGesture.SetActive(heroList.IsEmpty());
    }

    public override void OnOpenTab()
    {
        base.OnOpenTab();

        // The loadout may have changed since the tab was last open, so the hint state is computed
        // again here.
        dragGesture.SetEnabled(!heroList.IsEmpty() && heroLoadout.IsEmpty());
    }

    public void ResetHeroes()
    {
        // Hero data is reset and saved first, so the loop below reads the reset slot values to
        // decide which slots stay locked.
        hero.Reset();
        hero.Save();

        for (int i = 0; i < hero.data.equippedHeroes.Count; i++)
        {
            int heroId = hero.data.equippedHeroes[i];
            heroLoadout.SetHero(i, null, heroId < -1);
        }

        heroList.Clear();

        // Reset hero info panel
        SelectHero(-1);
    }

    /// <summary>
    /// In a debug build, R wipes and saves all hero data.
    /// </summary>
    private void Update()
    {
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.R))
        {
            ResetHeroes();
        }

        // Drag hero script
        if (dragging)
        {
            // The translucent copy follows the pointer every frame while a drag is in progress.
            draggedHelper.transform.position = Input.mousePosition;

            // Releasing the pointer resolves the drag: over the cancel area the hero is
            // unequipped, and anywhere else OnHeroEndDrag decides whether the hovered slot takes
            // the hero.
            if (Input.GetMouseButtonUp(0))
            {
                if (cancelHero)
                {
                    OnCancelHero();
                }
                else
                {
                    OnHeroEndDrag();
                }
            }
            else if (Input.mousePosition.x <= 0 || Input.mousePosition.x >= Screen.width ||
                     Input.mousePosition.y <= 0 || Input.mousePosition.y >= Screen.height)
            {
                // Moving the pointer off screen ends the drag with no change to the loadout.
                SetDrag(-1);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Any release while not dragging stops a pending press-and-hold, so a short tap only
            // selects the card.
            OnHeroMove();
        }
    }

    /// <summary>
    /// A non-negative id starts a drag with a copy of that hero at 75% alpha; a negative id ends
    /// the drag and turns scrolling back on. Any earlier copy is destroyed first, so the holder
    /// keeps a single child.
    /// </summary>
    private void SetDrag(int id)
    {
        if (id >= 0)
        {
            if (draggedHelper.transform.childCount > 0)
            {
                Destroy(draggedHelper.transform.GetChild(0).gameObject);
            }

            GameObject heroPrefab = Instantiate(directory.Get(id).content, draggedHelper.transform, false);
            heroPrefab.transform.localPosition = new Vector3(0, 0, 0);

            // Set hero alpha
            CanvasGroup prefabCanvasGroup = heroPrefab.AddComponent<CanvasGroup>();
            prefabCanvasGroup.alpha = 0.75f;

            draggedHelper.gameObject.SetActive(true);
            draggedHelper.transform.position = Input.mousePosition;

            // Set dragging variables
            draggedID = id;
            dragging = true;
            // The cancel area appears only when the dragged hero is already in a slot, because
            // that is the only case where unequipping means anything.
            heroCancel.SetActive(GetHeroSlot(id) >= 0);
        }
        else
        {
            draggedHelper.gameObject.SetActive(false);

            draggedID = -1;
            dragging = false;
            heroCancel.SetActive(false);
            scroll.enabled = true;
        }
    }

    private void OnHeroLoadoutEnter(int slotNo)
    {
        if (dragging)
        {
            hoveredSlot = slotNo;
        }
    }

    private void OnHeroLoadoutExit(int slotNo)
    {
        // When the release arrives together with the exit, the drop is finished first, while
        // hoveredSlot still names this slot.
        if (dragging && Input.GetMouseButtonUp(0))
        {
            OnHeroEndDrag();
        }

        // The slot is cleared only if it is the one being left, so a late exit from an earlier
        // slot cannot erase a newer enter.
        if (hoveredSlot == slotNo)
        {
            hoveredSlot = -1;
        }
    }

    public void OnHeroCancelEnter()
    {
        if (dragging)
        {
            cancelHero = true;
        }
    }

    public void OnHeroCancelExit()
    {
        if (dragging)
        {
            if (Input.GetMouseButtonUp(0))
            {
                OnCancelHero();
            }
            else
            {
                cancelHero = false;
            }
        }
    }

    private void OnCancelHero()
    {
        cancelHero = false;
        // UnequipHero changes only the loadout, so the save has to follow it here.
        UnequipHero(draggedID);
        hero.Save();
        
        // Paly sound
        audioSource.PlayOneShot(heroTabAudio.equipHero.GetAudioClip());
        
        SetDrag(-1);
    }

    /// <summary>
    /// Waits pressAndHoldTime, then starts a drag with the pointer data captured at press time;
    /// OnHeroMove stops it if the pointer is released first.
    /// </summary>
    private IEnumerator PressAndHold(PointerEventData eventData)
    {
        yield return new WaitForSeconds(pressAndHoldTime);

        OnHeroBeginDrag(eventData);
    }

    private void OnHeroDown(PointerEventData eventData)
    {
        pressAndHold = StartCoroutine(PressAndHold(eventData));
    }

    public void OnHeroMove()
    {
        if (pressAndHold != null)
        {
            StopCoroutine(pressAndHold);
            pressAndHold = null;
        }
    }

    private void OnHeroBeginDrag(BaseEventData eventData)
    {
        // Ignored while a drag is already running or when nothing is selected.
        if (!dragging && eventData.selectedObject)
        {
            // Retrieve game object with the hero ui component
            HeroUI heroUi = eventData.selectedObject.GetComponent<HeroUI>();

            if (heroUi)
            {
                SetDrag(heroUi.id);
                // Dragging a hero counts as seeing it, so its "new" flag is cleared.
                SetHeroNew(heroUi.id, false);
            }
            else // could be a hero loadout instead
            {
                HeroLoadoutUI heroInfo = eventData.selectedObject.GetComponent<HeroLoadoutUI>();
                // An empty slot has id -1, so SetDrag ends instead of starting, and dragging stays
                // false.
                SetDrag(heroInfo.id);
            }
            
            // Scrolling is turned off during the drag so the list does not scroll under the
            // finger; an empty or locked slot starts no drag and leaves it on.
            scroll.enabled = !dragging;
        }
    }

    private void OnHeroEndDrag(BaseEventData eventData = null)
    {
        // A drop counts only on an unlocked hovered slot; every other release just ends the drag
        // below.
        if (dragging && draggedID >= 0 && hoveredSlot >= 0 && !heroLoadout.Get(hoveredSlot).IsLocked())
        {
            // The source slot is looked up in the data, not taken from where the drag began, so
            // dragging an already equipped hero out of the list moves it instead of putting it in
            // two slots.
            int draggedSlot = GetHeroSlot(draggedID);

            // Move the hovered slot's hero into the dragged hero's old slot
            if (draggedSlot != -1)
            {
                // This makes a swap. Example: hero 4 in slot 0 is dropped on slot 2, which holds
                // hero 7, so slot 0 gets 7 and then slot 2 gets 4. If slot 2 was empty, its id is
                // -1 and slot 0 is emptied.
                EquipHero(heroLoadout.Get(hoveredSlot).id, draggedSlot);
            }

            EquipHero(draggedID, hoveredSlot);
            hero.Save();

            // Play sound
            audioSource.PlayOneShot(heroTabAudio.equipHero.GetAudioClip());

            hoveredSlot = -1;
        }

        // The drag ends in every case, whether or not it was dropped on a slot.
        SetDrag(-1);
    }

    private bool IsHeroEquipped(int id)
    {
        for (int i = 0; i < hero.data.equippedHeroes.Count; i++)
        {
            if (hero.data.equippedHeroes[i] == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing for a negative id or a hero that is in no slot; the freed slot becomes -1,
    /// which means empty and unlocked.
    /// </summary>
    private void UnequipHero(int id)
    {
        if (id >= 0)
        {
            int slot = GetHeroSlot(id);

            if (slot >= 0)
            {
                // Remove hero from slot
                heroLoadout.SetHero(slot, null);
                hero.data.equippedHeroes[slot] = -1;
                heroList.Get(id).SetEquipped(false);

                dragGesture.SetEnabled(!heroList.IsEmpty() && heroLoadout.IsEmpty());
            }
        }
    }

    /// <summary>
    /// The data is written before the UI, so IsHeroEquipped below already sees the new slot values.
    /// </summary>
    private void EquipHero(int id, int slot)
    {
        // Update hero data
        hero.data.equippedHeroes[slot] = id;

        if (id >= 0)
        {
            // if a hero was already in the destination slot, unequip it
            if (heroLoadout.Get(slot).id >= 0)
            {
                // The hero being replaced keeps its equipped mark only if it still sits in another
                // slot, as in a swap.
                heroList.Get(heroLoadout.Get(slot).id).SetEquipped(IsHeroEquipped(heroLoadout.Get(slot).id));
            }
            heroList.Get(id).SetEquipped(true);
            heroLoadout.SetHero(slot, directory.Get(id).content.GetComponent<HeroContent>(), false);

            dragGesture.SetEnabled(false);
        }
        else
        {
            heroLoadout.SetHero(slot, null);

            dragGesture.SetEnabled(!heroList.IsEmpty() && heroLoadout.IsEmpty());
        }
    }

    /// <summary>
    /// Returns the first slot that holds id, or -1 if there is none.
    /// </summary>
    private int GetHeroSlot(int id)
    {
        for (int i = 0; i < hero.data.equippedHeroes.Count; i++)
        {
            if (hero.data.equippedHeroes[i] == id)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Picking the active criterion again flips the sort order. Picking a different one clears the
    /// old button and starts in descending order. Example: tapping Damage twice gives Descending,
    /// then Ascending. The sortButton array is indexed by the SortState value.
    /// </summary>
    private void SetSortState(SortState sortState)
    {
        if (heroList.sortState == sortState)
        {
            heroList.sortOrder = (heroList.sortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending; 
        }
        else
        {
            // Deactivate previous sortState button;
            sortButton[(int)heroList.sortState].GetComponent<SortButton>().SetSortOrder(SortOrder.Null);
            
            heroList.sortState = sortState;
            heroList.sortOrder = SortOrder.Descending;
        }

        // Activate the given sort button
        sortButton[(int)heroList.sortState].GetComponent<SortButton>().SetSortOrder(heroList.sortOrder);
    }

    // !important* whenever a new sorting method is added, or an element in the hero object is changed
    // make sure to update the hreo sorter class that compares two hero objects and decides which one is greater/lesser
    private void SortHeroList(SortState sortState)
    {
        SetSortState(sortState);
        heroList.Sort();
    }

    public void SortByAlphabeticalOrder()
    {
        SortHeroList(SortState.Alphabetical);
    }

    public void SortByRarity()
    {
        SortHeroList(SortState.Rarity);
    }

    public void SortByDamage()
    {
        SortHeroList(SortState.Damage);
    }

    public void SortByDPS()
    {
        SortHeroList(SortState.DPS);
    }

    /// <summary>
    /// The id must already be a key in hero.data.heroList, because its HeroData is passed to the
    /// new card.
    /// </summary>
    private void AddHeroUI(int id)
    {
        if (id >= 0)
        {
            HeroUI heroUi = heroList.Add(id, directory.Get(id).content.GetComponent<HeroContent>(), hero.data.heroList[id]);
            heroUi.CreateEventTriggers(OnHeroIcon, OnHeroDown);
        }
    }

    /// <summary>
    /// Setting the flag to true changes only the data and neither saves nor updates the card.
    /// Clearing it updates the data and the card and saves, but only if the flag was set.
    /// </summary>
    protected void SetHeroNew(int id, bool isNew)
    {
        if (isNew)
        {
            hero.data.heroList[id].isNew = true;
        }
        else if (hero.data.heroList[id].isNew)
        {
            hero.data.heroList[id].isNew = false;
            heroList.Get(id).SetHeroNew(false);
            hero.Save();
        }
    }

    /// <summary>
    /// A new id gets a fresh HeroData entry. Every summon, first or repeat, raises the level by one
    /// and marks the hero new, then the data is saved at once. The card is only added or refreshed
    /// later, in UpdateHeroList.
    /// </summary>
    public void QueueSummon(int id)
    {
        if (!hero.data.heroList.ContainsKey(id))
        {
            hero.data.heroList.Add(id, new HeroData());
        }

        hero.data.heroList[id].level++;
        hero.data.heroList[id].dateFound = System.DateTime.Now;
        hero.data.heroList[id].isNew = true;
        hero.Save();

        summonQueue.Enqueue(id);

        if (tapGesture.activeInHierarchy)
        {
            tapGesture.SetActive(false);
        }

        // The player now owns at least one hero, so the drag hint depends only on whether the
        // loadout is empty.
        dragGesture.SetEnabled(heroLoadout.IsEmpty());
    }

    /// <summary>
    /// Empties the queue. An id creates a card, and is reported to the achievement, only the first
    /// time it appears; repeats just refresh the level and the "new" marker.
    /// </summary>
    public void UpdateHeroList()
    {
        foreach (int id in summonQueue)
        {
            if (!heroList.Contains(id))
            {
                AddHeroUI(id);
                achievement.OnUpdate(ACHIEVEMENT.HEROES_DISCOVERED);
            }

            heroList.Get(id).UpdateHero();
            heroList.Get(id).SetHeroNew(true);
        }

        summonQueue.Clear();
    }

    /// <summary>
    /// Click listeners carry no arguments, so the clicked card or slot is found through the event
    /// system's current selection.
    /// </summary>
    public void OnHeroIcon()
    {
        GameObject go = EventSystem.current.currentSelectedGameObject;
        HeroUI hUI = go.GetComponent<HeroUI>();

        if (hUI)
        {
            SelectHero(hUI.id);
        }
        else
        {
            HeroLoadoutUI hlUI = go.GetComponent<HeroLoadoutUI>();
            SelectHero(hlUI.id);
        }
    }

    /// <summary>
    /// A negative id does nothing, so SelectHero(-1) leaves the panel as it was.
    /// </summary>
    private void SelectHero(int id)
    {
        if (id >= 0)
        {
            heroInfoPanel.SetHero(directory.Get(id).content.GetComponent<HeroContent>(), hero.data.heroList[id].level);
            SetHeroNew(id, false);
        }
    }

    /// <summary>
    /// Counts the unlocked slots, filled or empty; locked slots, stored below -1, are not counted.
    /// </summary>
    private int GetNumSlots()
    {
        int count = 0;

        foreach (int heroId in hero.data.equippedHeroes)
        {
            if (heroId >= -1)
            {
                count++;
            }
        }

        return count;
    }
    
    /// <summary>
    /// Example: with 2 unlocked slots the price is slotCost[1]. If the count runs past the list,
    /// the price is 0.
    /// </summary>
    private int GetHeroSlotCost()
    {
        if (GetNumSlots() - 1 < slotCost.Count)
        {
            return slotCost[GetNumSlots() - 1];
        }

        return 0;
    }
    
    private void OnPurchaseHeroSlot(int slot)
    {
        if (GameData.resource.data.ruby >= GetHeroSlotCost())
        {
            // The price is read before the slot value below is written, so the player pays for the
            // current slot count, not for the count after the unlock.
            heroLoadout.SetHero(slot, null, false);

            // Subtract ruby
            Shop.SpendRuby(GetHeroSlotCost());
            GameData.resource.Save();
            
            // Update hero data
            hero.data.equippedHeroes[slot] = -1;
            hero.Save();

            // The unlock sound is optional and plays only if a clip is set.
            if (heroTabAudio.slotUnlock)
            {
                audioSource.PlayOneShot(heroTabAudio.slotUnlock);
            }
        }
    }

    /// <summary>
    /// The popup shows the current price; on confirm, OnPurchaseHeroSlot checks the rubies again
    /// before unlocking.
    /// </summary>
    public void PurchaseHeroSlot(int slot)
    {
        purchasePopup.SetPurchasePopup("Purchase Slot", "Unlock this <b>Hero slot</b>?", GetHeroSlotCost(),
            () => { OnPurchaseHeroSlot(slot); });
    }
}

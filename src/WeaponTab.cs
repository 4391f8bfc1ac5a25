using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Weapon tab: the owned weapons in slot order, crates opened into weapons, equip and sell of the
/// selected weapon, and more slots bought with rubies. A weapon found again levels up the owned
/// copy.
/// </summary>
public class WeaponTab : ShopTab
{
    private WeaponDataManager weapon;

    [SerializeField] private WeaponUIList weaponList;
    [SerializeField] private WeaponPool pool;
    [SerializeField] private WeaponRevealAnim revealAnim;
    [SerializeField] private PurchasePopup purchasePopup;
    [SerializeField] private ConfirmationPopup confirmationPopup;
    [SerializeField] private CanvasEvents storePopup;
    [SerializeField] private Store store;

    [SerializeField] private SortButton[] sortButton = new SortButton[5];
    [SerializeField] private Button equipButton;
    [SerializeField] private Button sellButton;
    [SerializeField] private Button expandButton;
    [SerializeField] private TextMeshProUGUI slotText;

    /// <summary>
    /// -1 when no weapon is selected.
    /// </summary>
    private int selectedSlot = -1;
    private Queue<int> revealQueue = new Queue<int>();

    public override void LoadTab()
    {
        base.LoadTab();
        weapon = GameData.weapon;

        // Weapons fill the slots from 0 without gaps, so the row index equals the slot.
        for (int i = 0; i < weapon.data.weaponList.Count; i++)
        {
            if (weapon.data.weaponList[i] != null)
            {
                AddWeaponUI(weapon.data.weaponList[i]);
            }
        }
        weaponList.Get(weapon.data.equippedSlot).SetEquipped(true);

        SortByRarity();
        UpdateButtons();
    }

    public override void OnOpenTab()
    {
        base.OnOpenTab();

        UpdateButtons();
    }

    private void AddWeaponUI(WeaponData data)
    {
        WeaponUI UI = weaponList.Add(GameDirectory.weapon, data);
        UI.SetEquipped(false);
        UI.SetSelected(false);
        UI.SetOnClick(SelectWeapon);
    }

    public bool IsFull()
    {
        return weapon.data.GetEmptySlot() < 0;
    }

    private int GetWeaponSlot(int id)
    {
        for (int i = 0; i < weapon.data.weaponList.Count; i++)
        {
            if (weapon.data.weaponList[i] != null && weapon.data.weaponList[i].id == id)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Saves the weapon at once: a new one takes the first empty slot, a duplicate raises the owned
    /// copy's level. New rows are added after the reveal, in UpdateWeaponList. The caller checks
    /// IsFull first.
    /// </summary>
    public WeaponData AddWeapon(int id)
    {
        WeaponData data;
        int slot = GetWeaponSlot(id);
        if (slot >= 0)
        {
            data = weapon.data.weaponList[slot];
            data.level++;
            data.isNew = true;
            weapon.Save();
            // The row sits under the reveal, so it is refreshed at once.
            weaponList.Get(slot).SetWeapon(slot, GameDirectory.weapon.Get(id), data);
            weaponList.Get(slot).SetWeaponNew(true);
        }
        else
        {
            slot = weapon.data.GetEmptySlot();
            data = new WeaponData();
            data.Discover(id, 1);
            weapon.data.weaponList[slot] = data;
            bool discovered = weapon.data.weaponDiscovered[id];
            weapon.data.weaponDiscovered[id] = true;
            weapon.Save();
            revealQueue.Enqueue(slot);

            if (!discovered)
            {
                achievement.OnUpdate(ACHIEVEMENT.WEAPONS_DISCOVERED);
            }
        }
        return data;
    }

    /// <summary>
    /// Adds the rows of the weapons revealed since the last call.
    /// </summary>
    public void UpdateWeaponList()
    {
        foreach (int slot in revealQueue)
        {
            AddWeaponUI(weapon.data.weaponList[slot]);
        }
        revealQueue.Clear();

        weaponList.Sort();
        UpdateButtons();
    }

    /// <summary>
    /// Without crates the store opens on its crate tab.
    /// </summary>
    public void OpenCrate()
    {
        if (GameData.resource.data.crate < 1)
        {
            storePopup.Enable();
            store.SetTab((int)Resource.CRATE + 1);
        }
        else if (IsFull())
        {
            OnInventoryFull(confirmationPopup);
        }
        else
        {
            Shop.OpenCrate(1);
            GameData.resource.Save();

            UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
            WeaponData data = AddWeapon(pool.GetFromPool());
            revealAnim.SetWeapon(GameDirectory.weapon.Get(data.id), data);
            revealAnim.OnAnimBegin(true);
        }
    }

    /// <summary>
    /// Offers more slots when a new weapon would not fit.
    /// </summary>
    public void OnInventoryFull(ConfirmationPopup popup)
    {
        popup.SetConfirmationPopup("Inventory Full", "Sell a weapon or buy <b>" + WeaponsData.UPGRADE_SLOTS + " more Weapon slots</b>?", PurchaseSlots);
    }

    private void SelectWeapon(int slot)
    {
        if (selectedSlot >= 0)
        {
            weaponList.Get(selectedSlot).SetSelected(false);
        }
        selectedSlot = slot;
        weaponList.Get(slot).SetSelected(true);

        if (weapon.data.weaponList[slot].isNew)
        {
            weapon.data.weaponList[slot].isNew = false;
            weaponList.Get(slot).SetWeaponNew(false);
            weapon.Save();
        }
        UpdateButtons();
    }

    /// <summary>
    /// The equipped weapon sets the stats and the shooter of the player in battle.
    /// </summary>
    public void EquipWeapon()
    {
        if (selectedSlot >= 0 && selectedSlot != weapon.data.equippedSlot)
        {
            weaponList.Get(weapon.data.equippedSlot).SetEquipped(false);
            weapon.data.equippedSlot = selectedSlot;
            weapon.Save();
            weaponList.Get(selectedSlot).SetEquipped(true);
            UpdateButtons();
        }
    }

    /// <summary>
    /// The equipped weapon cannot be sold.
    /// </summary>
    public void SellWeapon()
    {
        if (selectedSlot >= 0 && selectedSlot != weapon.data.equippedSlot)
        {
            WeaponUI UI = weaponList.Get(selectedSlot);
            confirmationPopup.SetConfirmationPopup("Sell Weapon", "Sell <b>" + UI.GetWeaponName() + "</b> for <color=yellow><b>" +
                GameDirectory.weapon.GetPrice(UI.rarity) + " Gold</b></color>?", OnSellWeapon);
        }
    }

    private void OnSellWeapon()
    {
        Shop.AddGold(GameDirectory.weapon.GetPrice(weaponList.Get(selectedSlot).rarity));
        GameData.resource.Save();

        // The data and the rows both close the gap, keeping row index equal to slot.
        weapon.data.RemoveWeapon(selectedSlot);
        weapon.Save();
        weaponList.Remove(selectedSlot);
        selectedSlot = -1;
        UpdateButtons();
    }

    public void PurchaseSlots()
    {
        if (!weapon.data.IsMaxSlots())
        {
            purchasePopup.SetPurchasePopup("Purchase Slots", "Unlock <b>" + WeaponsData.UPGRADE_SLOTS + " Weapon slots</b>?", GameDirectory.weapon.GetExpansionCost(), OnPurchaseSlots);
        }
    }

    private void OnPurchaseSlots()
    {
        int cost = GameDirectory.weapon.GetExpansionCost();
        if (GameData.resource.data.ruby >= cost && weapon.data.AddSlots())
        {
            Shop.SpendRuby(cost);
            GameData.resource.Save();
            weapon.Save();
            UpdateButtons();
        }
    }

    private void UpdateButtons()
    {
        bool canChange = selectedSlot >= 0 && selectedSlot != weapon.data.equippedSlot;
        equipButton.interactable = canChange;
        sellButton.interactable = canChange;
        expandButton.interactable = !weapon.data.IsMaxSlots();

        int count = weapon.data.GetEmptySlot() < 0 ? weapon.data.GetNumSlots() : weapon.data.GetEmptySlot();
        slotText.text = count + "/" + weapon.data.GetNumSlots();
    }

    /// <summary>
    /// Pressing the active sort again flips the order. Picking a new sort starts it descending and
    /// clears the old button's arrow.
    /// </summary>
    private void SetSortState(SortState sortState)
    {
        if (weaponList.sortState == sortState)
        {
            weaponList.sortOrder = (weaponList.sortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
        }
        else
        {
            sortButton[(int)weaponList.sortState].SetSortOrder(SortOrder.Null);

            weaponList.sortState = sortState;
            weaponList.sortOrder = SortOrder.Descending;
        }

        sortButton[(int)weaponList.sortState].SetSortOrder(weaponList.sortOrder);
    }

    private void SortWeaponList(SortState sortState)
    {
        SetSortState(sortState);
        weaponList.Sort();
    }

    public void SortByAlphabeticalOrder()
    {
        SortWeaponList(SortState.Alphabetical);
    }

    public void SortByRarity()
    {
        SortWeaponList(SortState.Rarity);
    }

    public void SortByDPS()
    {
        SortWeaponList(SortState.DPS);
    }

    public void SortByRecency()
    {
        SortWeaponList(SortState.Recency);
    }
}

/*
 * Store screen built from a StoreDirectory. At Start it fills each resource tab with purchase
 * entries, then shows or hides the crate, ticket and elixir tabs and their resource bars,
 * depending on whether the weapon, hero and skill tabs are unlocked. The ruby and gold tabs are
 * generated every time, but ruby entries appear only if in-app purchasing reports ready. Each
 * entry is wired to the shared purchase popup, and to its resource bar where it has one, before
 * its content is set. TabsHandler's Start runs last, once every tab has been shown or hidden.
 */
using UnityEngine;

public class Store : TabsHandler {
    [SerializeField] private StoreDirectory directory;
    [SerializeField] private ResourceBar[] resourceBar = new ResourceBar[5];

    [SerializeField] private Transform rubyTab;
    [SerializeField] private Transform goldTab;
    [SerializeField] private Transform crateTab;
    [SerializeField] private Transform ticketTab;
    [SerializeField] private Transform elixirTab;

    [SerializeField] private WeaponTab weaponTab;
    [SerializeField] private WeaponRevealAnim weaponAnim;
    [SerializeField] private HelperTab heroTab;
    [SerializeField] private HeroRevealAnim heroAnim;
    [SerializeField] private SkillTab skillTab;
    [SerializeField] private PurchasePopup purchasePopup;
    [SerializeField] private ConfirmationPopup confirmationPopup;

    private void SetUnlocked(Resource resource, bool unlocked) {
        // The resource bar index is the enum value itself; for any resource but ruby the tab index
        // is the enum value plus one, and ruby's tab is index 0. Both arrays therefore follow the
        // Resource enum order.
        resourceBar[(int)resource].gameObject.SetActive(unlocked);
        if (resource == Resource.RUBY)
            tabList[0].gameObject.SetActive(unlocked);
        else
            tabList[(int)resource + 1].gameObject.SetActive(unlocked);
    }

    protected override void Start() {
        GenerateRubyTab();
        GenerateGoldTab();
        if (weaponTab.IsUnlocked()) {
            GenerateCrateTab();
            SetUnlocked(Resource.CRATE, true);
        } else {
            SetUnlocked(Resource.CRATE, false);
        }
        if (heroTab.IsUnlocked()) {
            GenerateTicketTab();
            SetUnlocked(Resource.TICKET, true);
        } else {
            SetUnlocked(Resource.TICKET, false);
        }
        if(skillTab.IsUnlocked()) {
            GenerateElixirTab();
            SetUnlocked(Resource.ELIXIR, true);
        } else {
            SetUnlocked(Resource.ELIXIR, false);
        }
        base.Start();
    }

    private void GenerateRubyTab() {
        // BeginInitializeRubyIAP clears the registered ruby items and reports whether purchasing
        // is initialized; when it is not, no ruby entries are created this time.
        if (StoreIAP.BeginInitializeRubyIAP()) {
            foreach (var content in directory.rubyPurchase) {
                var purchase = Instantiate(directory.rubyPurchaseUI, rubyTab).GetComponent<RubyIAP>();
                purchase.SetReBar(resourceBar[(int)Resource.RUBY]);
                purchase.SetContent(content);
            }
        }
    }

    private void GenerateCrateTab() {
        // The crate tab holds both crate bundles and weapon purchases. Weapon entries also get the
        // weapon tab and reveal animation, and they are the only entries here given the
        // confirmation popup.
        foreach (var content in directory.cratePurchase) {
            var purchase = Instantiate(directory.cratePurchaseUI, crateTab).GetComponent<ResourceStorePurchase>();
            purchase.SetPurchasePopup(purchasePopup);
            purchase.SetReBar(resourceBar[(int)Resource.CRATE]);
            purchase.SetContent(Resource.CRATE, content);
        }
        foreach (var content in directory.weaponPurchase) {
            var purchase = Instantiate(directory.weaponPurchaseUI, crateTab).GetComponent<WeaponPurchase>();
            purchase.SetPurchasePopup(purchasePopup);
            purchase.Set(weaponTab, weaponAnim);
            purchase.SetContent(content);
            purchase.SetConfirmationPopup(confirmationPopup);
        }
    }

    private void GenerateTicketTab() {
        // The ticket tab follows the crate tab's layout: ticket bundles, then hero purchases that
        // get the hero tab and reveal animation but no confirmation popup.
        foreach (var content in directory.ticketPurchase) {
            var purchase = Instantiate(directory.ticketPurchaseUI, ticketTab).GetComponent<ResourceStorePurchase>();
            purchase.SetPurchasePopup(purchasePopup);
            purchase.SetReBar(resourceBar[(int)Resource.TICKET]);
            purchase.SetContent(Resource.TICKET, content);
        }
        foreach (var content in directory.heroPurchase) {
            var purchase = Instantiate(directory.heroPurchaseUI, ticketTab).GetComponent<HeroPurchase>();
            purchase.SetPurchasePopup(purchasePopup);
            purchase.Set(heroTab, heroAnim);
            purchase.SetContent(content);
        }
    }

    private void GenerateGoldTab() {
        // Gold and elixir entries are plain resource purchases, keyed by their Resource value for
        // both the bar and the content.
        foreach (var content in directory.goldPurchase) {
            var purchase = Instantiate(directory.goldPurchaseUI, goldTab).GetComponent<ResourceStorePurchase>();
            purchase.SetPurchasePopup(purchasePopup);
            purchase.SetReBar(resourceBar[(int)Resource.GOLD]);
            purchase.SetContent(Resource.GOLD, content);
        }
    }

    private void GenerateElixirTab() {
        foreach (var content in directory.elixirPurchase) {
            var purchase = Instantiate(directory.elixirPurchaseUI, elixirTab).GetComponent<ResourceStorePurchase>();
            purchase.SetPurchasePopup(purchasePopup);
            purchase.SetReBar(resourceBar[(int)Resource.ELIXIR]);
            purchase.SetContent(Resource.ELIXIR, content);
        }
    }
}

// The shop scene: what its parts share, and the order they are built in.
using UnityEngine;

public class ShopScene
{
    // Built by Scenes.
    public Transform ui;
    public SceneTransition transition;
    public ConfirmationPopup confirmation;

    // Built by StoreParts.Shared.
    public PurchasePopup purchase;
    /// <summary>By Resource: gold, crate, ticket, elixir, ruby.</summary>
    public ResourceBar[] resourceBars;
    public AchievementList achievements;
    public QuestList quests;
    public Store store;
    /// <summary>Opens and closes the store.</summary>
    public CanvasEvents storePopup;

    // Built by ShopParts.Frame.
    public Shop shop;
    public UnlockAnimQueue unlockQueue;

    // The tabs, in Shop.Tab order, each built by its part.
    public StatsTab statsTab;
    public SpellTab spellTab;
    public WeaponTab weaponTab;
    public HelperTab heroTab;
    public SkillTab skillTab;

    // Built by WeaponParts.Tab and HeroParts.Tab.
    public WeaponRevealAnim weaponReveal;
    public HeroRevealAnim heroReveal;
    public HeroSummonManager heroSummon;

    // Built by StoreParts.Dailies.
    public DailiesManager dailies;
    public NotificationScheduler notifications;
    public UnlockableButtonList unlockableButtons;

    /// <summary>
    /// A tab's panel: a Canvas, the slide the shop moves it with (slide seconds long) and the tab.
    /// </summary>
    public T Tab<T>(string name, Shop.Tab id, int day, float slide) where T : ShopTab
    {
        Canvas canvas = global::Build.Canvas(ui, name, false);
        global::Build.Set(global::Build.Add<EaseOutBackPosition>(canvas.gameObject), "onEnable", false, "time", slide);
        return global::Build.Set(global::Build.Add<T>(canvas.gameObject), "tab", id, "dayUnlock", day, "achievement", achievements, "quest", quests);
    }

    public static ShopScene Build()
    {
        ShopScene s = new ShopScene();
        s.ui = Scenes.Common("Shop");
        s.transition = Scenes.Transition(s.ui);
        s.confirmation = Scenes.Confirmation(s.ui);

        StoreParts.Shared(s);
        ShopParts.Frame(s);
        ShopParts.StatsTab(s);
        SpellParts.Tab(s);
        WeaponParts.Tab(s);
        HeroParts.Tab(s);
        ShopParts.SkillTab(s);
        StoreParts.Store(s);
        StoreParts.Dailies(s);
        ShopParts.Finish(s);
        return s;
    }
}

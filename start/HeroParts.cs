// The heroes: their directory and pool (templates: each hero's menu content and battle prefab), and
// the shop's hero tab with the summons and their reveal.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the eight hero templates once, then the shop's hero tab that uses them. Directory gives
/// each hero two objects: a menu object carrying HeroContent, and a battle prefab whose AI brain,
/// Shooter and Animator are wired together. The same call fills the four rarity pools, and Pool
/// calls Directory first, so either entry point produces both. Tab lays out the list, loadout
/// slots, drag helpers, sort buttons and info panel, and assigns them to the HelperTab. It then
/// calls Summons, which builds the reveal canvases and the summon manager and stores both on the
/// ShopScene.
/// </summary>
public static class HeroParts
{
    /// <summary>
    /// Both fields are filled together by the first Directory call and then kept. No other code
    /// sets pool.
    /// </summary>
    private static GameObject directory;
    private static GameObject pool;

    /// <summary>
    /// Heroes in id order, two of each rarity.
    /// </summary>
    public static GameObject Directory()
    {
        // The cached object is returned as it is, so the hero list below runs only once. A later
        // call neither rebuilds the heroes nor replaces the pool.
        if (directory != null)
        {
            return directory;
        }
        List<HeroDirectoryNode> node = new List<HeroDirectoryNode>();
        // Four lists indexed by the integer value of RARITY. At the end they become commonPool,
        // rarePool, epicPool and legendaryPool, in index order 0 to 3. A rarity that casts to a
        // value outside 0 to 3 would throw IndexOutOfRangeException in Add.
        List<HeroContent>[] byRarity = { new List<HeroContent>(), new List<HeroContent>(), new List<HeroContent>(), new List<HeroContent>() };
        HeroContent c;

        // The placeholders in angle brackets use the same codes as the stats passed after them.
        // The cooldown starts at 1.6 and moves by -0.05 per level, with 0.8 as its cap argument;
        // that step reaches 0.8 after 16 levels.
        c = Content(0, "Scout", RARITY.Common, "Throws a dart for <damage> damage every <cooldown>.",
            Stat("damage", 0.3f, 0.05f), Stat("cooldown", 1.6f, -0.05f, 0.8f));
        Add(node, byRarity, c, Battle<AIController>(c, "Dart"));

        c = Content(1, "Squire", RARITY.Common, "Every third shot is a piercing spear. <damage> damage every <cooldown>.",
            Stat("damage", 0.4f, 0.05f), Stat("cooldown", 2f, -0.05f, 1f), Stat("alternate_proj", 3, 0), HeroTrait.Knockback);
        GameObject squire = Battle<AlternateShooterController>(c, "Stone");
        // The spear shooter lives on a child object named SpearShooter and goes into the brain's
        // alternateShooter field. The main Stone shooter that Battle set up stays beside it.
        Build.Set(squire.GetComponent<AlternateShooterController>(), "alternateShooter", Extra(squire, "Spear", "piercing", 0.5f));
        Add(node, byRarity, c, squire);

        c = Content(2, "Ranger", RARITY.Rare, "Looses one more arrow for every <proj_per_enemy> enemies, up to <max_proj>.",
            Stat("damage", 0.4f, 0.1f), Stat("cooldown", 1.5f, -0.05f, 0.8f), Stat("max_proj", 5, 0), Stat("proj_per_enemy", 3, 0));
        Add(node, byRarity, c, Battle<ProjPerEnemyController>(c, "RangerArrow"));

        c = Content(3, "Hunter", RARITY.Rare, "With the Ranger in the team, shoots piercing bolts. <damage> damage every <cooldown>.",
            Stat("damage", 0.5f, 0.1f), Stat("cooldown", 1.5f, -0.05f, 0.8f), HeroTrait.Slow);
        GameObject hunter = Battle<HeroConditionController>(c, "Bolt");
        // heroID 2 is the Ranger's id from the entry above, which matches the description's
        // condition. The piercing bolt shooter goes into conditionalShooter.
        Build.Set(hunter.GetComponent<HeroConditionController>(), "heroID", 2, "conditionalShooter", Extra(hunter, "PiercingBolt", "piercing", 0.7f));
        Add(node, byRarity, c, hunter);

        c = Content(4, "Witch", RARITY.Epic, "Hexes every enemy at once for <damage> damage every <cooldown>.",
            Stat("damage", 0.6f, 0.05f), Stat("cooldown", 3f, -0.1f, 1.5f), HeroTrait.Burn);
        Add(node, byRarity, c, Battle<LilithAIController>(c, "Hex"));

        c = Content(5, "Gunner", RARITY.Epic, "Every fifth shot starts a frenzy of <frenzy_duration>. <damage> damage every <cooldown>.",
            Stat("damage", 0.5f, 0.1f), Stat("cooldown", 1.2f, -0.05f, 0.6f), Stat("frenzy_duration", 2, 0.1f, 0, "s"), HeroTrait.Splash);
        GameObject gunner = Battle<CherryController>(c, "GunnerBullet");
        // The frenzy shooter gets no extra projectile fields. The two vectors bound a box from (2,
        // -3) to (9, 3) and are handed over as frenzyRandomPosMin and frenzyRandomPosMax.
        Build.Set(gunner.GetComponent<CherryController>(), "frenzyShooter", Extra(gunner, "FrenzyBullet"),
            "frenzyRandomPosMin", new Vector2(2, -3), "frenzyRandomPosMax", new Vector2(9, 3));
        // Adds a second animation event, FrenzyShoot on the Frenzy clip at 0.1. It sits on top of
        // the Shoot event that Battle already placed on Action.
        gunner.GetComponent<Animator>().AddEvent("FrenzyShoot", "Frenzy", 0.1f);
        Add(node, byRarity, c, gunner);

        c = Content(6, "Paladin", RARITY.Legendary, "Holding the Thunder Cannon, the player lends him piercing light. <damage> damage every <cooldown>.",
            Stat("damage", 1f, 0.2f), Stat("cooldown", 1.5f, -0.05f, 0.8f), HeroTrait.Knockback, HeroTrait.Splash);
        GameObject paladin = Battle<ArthurController>(c, "Blade");
        // Unlike the Hunter, the Paladin keys on weaponID 6 rather than a hero id. Its
        // conditionalShooter gets the Light projectile.
        Build.Set(paladin.GetComponent<ArthurController>(), "weaponID", 6, "conditionalShooter", Extra(paladin, "Light", "piercing", 1f));
        Add(node, byRarity, c, paladin);

        // The crit stat starts at 20, rises by 1 per level, has cap argument 0 and shows a % unit
        // in place of the default empty one.
        c = Content(7, "Oracle", RARITY.Legendary, "Casts <projectile> stars for <damage> damage every <cooldown>, <crit> crit chance.",
            Stat("damage", 0.8f, 0.2f), Stat("cooldown", 1f, -0.05f, 0.5f), Stat("projectile", 3, 0), Stat("crit", 20, 1, 0, "%"), HeroTrait.Slow, HeroTrait.Burn);
        Add(node, byRarity, c, Battle<AIController>(c, "Star"));

        // The directory and pool prefabs are created only after all eight heroes exist, so the
        // lists are complete when they are handed over.
        directory = Host.CreatePrefab("HeroDirectory");
        Build.Set(Build.Add<HeroDirectory>(directory), "node", node);
        pool = Host.CreatePrefab("HeroPool");
        Build.Set(Build.Add<HeroPool>(pool), "commonPool", byRarity[0], "rarePool", byRarity[1], "epicPool", byRarity[2], "legendaryPool", byRarity[3]);
        return directory;
    }

    public static HeroPool Pool()
    {
        // Called only for its side effect, which is that pool is built. Its return value is
        // ignored.
        Directory();
        return pool.GetComponent<HeroPool>();
    }

    private static void Add(List<HeroDirectoryNode> node, List<HeroContent>[] byRarity, HeroContent content, GameObject prefab)
    {
        // Each node pairs the menu object (the GameObject, not the HeroContent component) with the
        // battle prefab. Node order is the order of the Add calls, which here is id order 0 to 7.
        node.Add(new HeroDirectoryNode { content = content.gameObject, prefab = prefab });
        byRarity[(int)content.rarity].Add(content);
    }

    /// <summary>
    /// The hero as the menus show it: an icon named with the hero's name, and its HeroContent.
    /// </summary>
    private static HeroContent Content(int id, string name, RARITY rarity, string description, params object[] parts)
    {
        GameObject go = Host.CreatePrefab(name, true);
        Build.Add<Image>(go).sprite = new Sprite();
        HeroContent content = Build.Add<HeroContent>(go);
        content.id = id;
        content.rarity = rarity;
        content.description = description;
        content.statList = new List<UpgradableAttribute>();
        content.traits = new List<HeroTrait>();
        // Parts are sorted by runtime type. A HeroTrait goes to traits; anything else is cast to
        // UpgradableAttribute, so any other kind of object throws InvalidCastException. Within
        // each list, order follows the argument order.
        foreach (object part in parts)
        {
            if (part is HeroTrait trait)
            {
                content.traits.Add(trait);
            }
            else
            {
                content.statList.Add((UpgradableAttribute)part);
            }
        }
        return content;
    }

    /// <summary>
    /// A stat worth baseValue + increment per level, held at cap when cap is above 0.
    /// </summary>
    private static UpgradableAttribute Stat(string code, float baseValue, float increment, float cap = 0, string unit = null)
    {
        // The display name and the code are the same string; for example, damage fills both.
        UpgradableAttribute stat = new UpgradableAttribute { statName = code, statCodeName = code };
        // Only the damage stat gets the x operator, and only cooldown defaults to the s unit. An
        // explicit unit, like frenzy_duration's s or crit's %, overrides the default. Every stat
        // uses the 0.## format, so 1.6 shows as 1.6 and 2 shows as 2.
        stat.statValue = new UpgradableAttributeValue
        {
            baseValue = baseValue, valueIncrement = increment, valueCap = cap, valueFormat = "0.##",
            valueOperator = code == "damage" ? "x" : "", valueUnit = unit ?? (code == "cooldown" ? "s" : "")
        };
        return stat;
    }

    /// <summary>
    /// The hero in battle: its brain of kind T, a shooter and an Animator whose attack clip raises
    /// Shoot after the trigger Action.
    /// </summary>
    private static GameObject Battle<T>(HeroContent content, string projectile) where T : AIController
    {
        // The battle prefab is named after the content object; for example, Scout becomes
        // ScoutHero.
        GameObject go = Host.CreatePrefab(content.name + "Hero");
        Animator anim = Build.Add<Animator>(go);
        anim.AddEvent("Shoot", "Action", 0.3f);
        // The Animator and Shooter are created before the brain so that both can go into its anim
        // and shooter fields in a single Set call.
        Shooter shooter = Build.Set(Build.Add<Shooter>(go), "projectilePrefab", WeaponParts.Bullet<Projectile>(projectile));
        Build.Set(Build.Add<T>(go), "heroContent", content, "anim", anim, "shooter", shooter);
        return go;
    }

    /// <summary>
    /// A second shooter on a child of the hero, with its own projectile.
    /// </summary>
    private static Shooter Extra(GameObject hero, string projectile, params object[] fields)
    {
        // The child is named after the projectile, for example SpearShooter. Extra fields such as
        // the piercing settings go to the projectile, not to the shooter.
        GameObject go = Build.Object(projectile + "Shooter", hero.transform);
        return Build.Set(Build.Add<Shooter>(go), "projectilePrefab", WeaponParts.Bullet<Projectile>(projectile, fields));
    }

    /// <summary>
    /// The hero tab: the owned heroes, the info panel, the six loadout slots (HeroSlot1..6, locks
    /// BuyHeroSlot1..6), sorting, the summons and their reveal.
    /// </summary>
    public static void Tab(ShopScene s)
    {
        // The tab is stored on the scene first. ShopParts.Finish later reads s.heroTab into the
        // shop's contents and its tab locks.
        HelperTab tab = s.Tab<HelperTab>("HeroTab", Shop.Tab.HELPER, 4, 0f);
        Transform t = tab.transform;
        s.heroTab = tab;

        ScrollRect scroll = Build.Child<ScrollRect>(tab, "HeroScroll");
        GameObject rows = Build.Object("HeroList", scroll.transform);
        rows.transform.localPosition = new Vector3(-700, 330, 0);
        HeroUIList list = Build.Set(Build.Add<HeroUIList>(rows), "Content", rows.transform, "HeroUIPrefab", Row(), "listParent", rows);

        HeroLoadoutManager loadout = Build.Child<HeroLoadoutManager>(tab, "HeroLoadout");
        loadout.transform.localPosition = new Vector3(-500, -380, 0);
        for (int i = 0; i < HeroesData.NUM_SLOTS; i++)
        {
            // A copy of i for the lambda below. The for variable is shared by every closure, so
            // without this copy every BuyHeroSlot button would call PurchaseHeroSlot with
            // NUM_SLOTS.
            int slot = i;
            GameObject go = Build.Object("HeroSlot" + (i + 1), loadout.transform);
            // Slots sit 200 apart. With six slots, HeroSlot1 is at x = 0 and HeroSlot6 at x =
            // 1000.
            go.transform.localPosition = new Vector3(i * 200, 0, 0);
            Build.Add<Image>(Build.Object("Background", go.transform));
            Build.Add<Image>(go);
            Build.Add<Button>(go);
            Build.Add<EventTrigger>(go);
            Button buy = Build.Button(go.transform, "BuyHeroSlot" + (i + 1), () => tab.PurchaseHeroSlot(slot));
            // The buy button is a child of the slot and becomes that slot's lockGo.
            Build.Set(Build.Add<HeroLoadoutUI>(go), "lockGo", buy.gameObject);
        }

        // The cancel target reacts to the pointer entering and leaving. It starts inactive, as
        // does the DraggedHero object below.
        GameObject cancel = WeaponParts.Place(Build.Add<Image>(Build.Object("HeroCancel", t)), 600, -200).gameObject;
        EventTrigger trigger = Build.Add<EventTrigger>(cancel);
        Entry(trigger, EventTriggerType.PointerEnter, tab.OnHeroCancelEnter);
        Entry(trigger, EventTriggerType.PointerExit, tab.OnHeroCancelExit);
        cancel.SetActive(false);
        GameObject dragged = Build.Object("DraggedHero", t);
        dragged.SetActive(false);

        Button[] sort =
        {
            WeaponParts.Sort(t, "SortHeroesByName", tab.SortByAlphabeticalOrder, 0).GetComponent<Button>(),
            WeaponParts.Sort(t, "SortHeroesByRarity", tab.SortByRarity, 1).GetComponent<Button>(),
            WeaponParts.Sort(t, "SortHeroesByDamage", tab.SortByDamage, 2).GetComponent<Button>(),
            WeaponParts.Sort(t, "SortHeroesByDPS", tab.SortByDPS, 3).GetComponent<Button>(),
        };

        HeroTabAudioClips audio = new HeroTabAudioClips { equipHero = new RandomAudioClip(), slotUnlock = new AudioClip() };
        audio.equipHero.audioClip = new[] { new AudioClip() };
        // Calling Directory() here also builds the pool if nothing has built it yet. slotCost
        // holds five prices for slot purchases.
        Build.Set(tab, "heroInfoPanel", InfoPanel(t), "HeroDirectoryPrefab", Directory(), "draggedHelper", dragged, "heroCancel", cancel,
            "heroList", list, "heroLoadout", loadout, "scroll", scroll, "purchasePopup", s.purchase, "sortButton", sort,
            "slotCost", new List<int> { 10, 20, 30, 50, 80 }, "heroTabAudio", audio,
            "tapGesture", Build.Text(t, "TapHint", "Summon a hero, then hold it and drag it into a slot").gameObject);
        Build.Fill(tab, typeof(DragGesture));
        // Summons runs last and uses the finished tab for both the reveal and the summon manager.
        Summons(s, tab);
    }

    private static void Entry(EventTrigger trigger, EventTriggerType type, UnityAction action)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
        // The listener drops the BaseEventData argument and calls the given action.
        entry.callback.AddListener(data => action());
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// One hero in the list (HeroUI and its Button on the root), named after the hero it shows.
    /// </summary>
    private static GameObject Row()
    {
        GameObject row = Host.CreatePrefab("HeroRow", true);
        Image image = Build.Add<Image>(row);
        Build.Add<Button>(row);
        // Fill runs on the HeroUI before its heroName field is read. That value is what goes into
        // RowName's shown field.
        HeroUI ui = Build.Fill(Build.Set(Build.Add<HeroUI>(row), "image", image));
        Build.Set(Build.Add<WeaponParts.RowName>(row), "shown", Build.Get(ui, "heroName"));
        return row;
    }

    /// <summary>
    /// The selected hero's details; CloseHeroInfo hides them.
    /// </summary>
    private static HeroInfoPanel InfoPanel(Transform parent)
    {
        CanvasEvents events = Build.Popup(parent, "HeroInfo");
        // The panel component sits on the popup's own object, and the close button simply disables
        // that popup.
        HeroInfoPanel panel = Build.Add<HeroInfoPanel>(events.gameObject);
        Transform t = events.transform;
        Build.Button(t, "CloseHeroInfo", events.Disable);
        Build.Set(panel, "canvasEvent", events, "previewAnim", Build.Add<Animator>(Build.Object("HeroPreview", t)),
            "nameText", Build.Text(t, "HeroInfoName"), "levelText", Build.Text(t, "HeroInfoLevel"),
            "damageText", Build.Text(t, "HeroInfoDamage"), "firerateText", Build.Text(t, "HeroInfoCooldown"),
            "dpsText", Build.Text(t, "HeroInfoDPS"), "descriptionText", Build.Text(t, "HeroInfoDescription"));
        return Build.Fill(panel);
    }

    /// <summary>
    /// The summon buttons (SummonOne, SummonTen) and the reveal: one card at a time, each tap on
    /// CloseHeroReveal shows the next.
    /// </summary>
    private static void Summons(ShopScene s, HelperTab tab)
    {
        // Builds two canvases. HeroReveal holds the preview, explosion, texts and white flash;
        // HeroRevealOverview holds the ten cards.
        Canvas background = Build.Canvas(s.ui, "HeroReveal", false);
        HeroRevealAnim anim = Build.Add<HeroRevealAnim>(background.gameObject);
        Transform t = background.transform;
        Animator preview = Build.Add<Animator>(Build.Object("RevealedHeroPreview", t));
        Animator explosion = Build.Add<Animator>(Build.Object("HeroExplosion", t));
        GameObject texts = Build.Object("HeroRevealTexts", t);
        Build.Add<CanvasGroup>(texts);
        Image white = Build.Add<Image>(Build.Object("HeroRevealWhite", t));

        Canvas overviewCanvas = Build.Canvas(s.ui, "HeroRevealOverview", false);
        HeroRevealOverview overview = Build.Add<HeroRevealOverview>(overviewCanvas.gameObject);
        List<HeroReveal> cards = new List<HeroReveal>();
        // Ten cards, one for each hero of the largest summon. Each card's Curtain has fadeIn false
        // and time 0.3.
        for (int i = 0; i < 10; i++)
        {
            GameObject card = Build.Object("HeroCard" + (i + 1), overviewCanvas.transform);
            GameObject curtain = Build.Object("Curtain", card.transform);
            Build.Add<Image>(curtain);
            cards.Add(Build.Set(Build.Add<HeroReveal>(card), "iconImage", Build.Add<Image>(card),
                "curtain", Build.Set(Build.Add<FadeScript>(curtain), "onEnable", false, "fadeIn", false, "time", 0.3f)));
        }
        Build.Set(overview, "canvas", overviewCanvas, "grid", Build.Add<GridLayoutGroup>(overviewCanvas.gameObject), "revealList", cards);

        // The flash popup gets autoDisable set to 1.
        CanvasEvents transition = Build.Set(Build.Popup(s.ui, "HeroRevealFlash"), "autoDisable", 1f);

        // dir and pool reuse the cached prefabs, so the reveal reads the same directory and pool
        // that the tab and the summon manager use.
        Build.Set(anim, "closeButton", Build.Button(t, "CloseHeroReveal", anim.OnClose), "dir", Directory().GetComponent<HeroDirectory>(),
            "pool", Pool(), "revealOverview", overview, "heroPreview", preview, "explosion", explosion,
            "headerText", Build.Text(texts.transform, "HeroRevealHeader", "NEW HERO"), "heroNameText", Build.Text(texts.transform, "RevealedHero"),
            "lerp", Build.Set(Build.Add<FadeScript>(texts), "onEnable", false, "time", 0.3f),
            "white", Build.Set(Build.Add<FadeScript>(white.gameObject), "onEnable", false, "fadeIn", false, "time", 0.3f),
            "transition", transition, "backgroundCanvas", background, "tab", tab);
        Build.Fill(anim);
        // Preview and explosion are deactivated after Fill and after every field is set, so
        // neither is visible when the reveal begins.
        preview.gameObject.SetActive(false);
        explosion.gameObject.SetActive(false);
        Build.Get<UnityEvent>(anim, "onAnimBegin").AddListener(anim.OnHeroRevealAnimBegin);
        // When the reveal ends, only the overview's Canvas component is disabled. Its object and
        // its cards stay active.
        Build.Get<UnityEvent>(anim, "onAnimEnd").AddListener(() => overviewCanvas.enabled = false);
        s.heroReveal = anim;

        HeroSummonManager summon = Build.Child<HeroSummonManager>(tab, "HeroSummon");
        // The summon manager takes the same reveal and pool. button1 and button10 call this
        // manager's SummonHero1 and SummonHero10.
        Build.Set(summon, "revealAnim", anim, "tab", tab, "heroPool", Pool(), "storePopup", s.storePopup, "store", s.store,
            "button1", SummonButton(summon.transform, "SummonOne", summon.SummonHero1, "1 ticket", 0),
            "button10", SummonButton(summon.transform, "SummonTen", summon.SummonHero10, "10 tickets", 1),
            "timerText", Build.Text(summon.transform, "FreeSummonTimer"));
        s.heroSummon = summon;
    }

    private static HeroSummonButton SummonButton(Transform parent, string name, UnityAction onClick, string cost, int index)
    {
        // The buttons stack at x 500: index 0 (SummonOne) sits at y 300 and index 1 (SummonTen) at
        // y 150.
        Button button = WeaponParts.Place(Build.Button(parent, name, onClick), 500, 300 - index * 150);
        HeroSummonButton summon = Build.Add<HeroSummonButton>(button.gameObject);
        NotificationBubble notif = Build.Add<NotificationBubble>(Build.Object(name + "Notice", button.transform));
        Build.Set(notif, "bubbleGo", Build.Object(name + "Bubble", notif.transform));
        TextMeshProUGUI free = Build.Text(button.transform, name + "Free", "FREE");
        // The FREE label starts hidden, next to the cost text.
        free.gameObject.SetActive(false);
        return Build.Set(summon, "costText", Build.Text(button.transform, name + "Cost", cost), "freeText", free, "notif", notif);
    }
}

// The spells: the SpellDirectory (15 spells, their content and battle prefabs), the shop's Spells tab
// and the campaign's spell bar.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the spell templates once and keeps them in the static fields below, so the shop tab and
/// the campaign bar share the same directory, row and button objects.
/// </summary>
public static class SpellParts
{
    /// <summary>
    /// Lazily created templates; a null value means not built yet. Directory, Row and Hud each fill
    /// one on first call and return it afterwards.
    /// </summary>
    private static GameObject directory;
    private static GameObject row;
    private static GameObject hud;

    /// <summary>
    /// The SpellDirectory template: node i is SPELL i (row = i / 3, tier = i % 3 + 1).
    /// </summary>
    public static GameObject Directory()
    {
        // Both Tab and Battle call Directory, so this check keeps the content and battle prefabs
        // from being built a second time.
        if (directory != null)
        {
            return directory;
        }
        directory = Host.CreatePrefab("SpellDirectory");
        // SPELL.Null is used as the count, so each enum value below it gets exactly one node at
        // the index equal to its value.
        SpellDirectoryNode[] nodes = new SpellDirectoryNode[(int)SPELL.Null];
        for (int i = 0; i < nodes.Length; i++)
        {
            SpellContent content = Content((SPELL)i, directory.transform);
            // The battle prefab is given the same sprite object that Content put on the shop
            // content's Image, so both sides show one shared sprite.
            nodes[i] = new SpellDirectoryNode { content = content, prefab = SpellPrefabs.Make((SPELL)i, content.GetComponent<Image>().sprite) };
        }
        // The node array is stored through the field named "node", so that string must match the
        // SpellDirectory field.
        Build.Set(Build.Add<SpellDirectory>(directory), "node", nodes);
        return directory;
    }

    /// <summary>
    /// A spell's shop content: stats at level 1 and their rise per level, its price and unlock day.
    /// Days rise down each tier; Attack is there on day 1, Fireball and Fireblast open tiers 2 and 3.
    /// </summary>
    private static SpellContent Content(SPELL id, Transform parent)
    {
        // The content object is named after the enum value, and spellName repeats it; the row and
        // HUD names built later are derived from spell names like this one.
        GameObject go = Build.Object(id.ToString(), parent);
        Build.Add<Image>(go).sprite = new Sprite();
        SpellContent c = Build.Add<SpellContent>(go);
        c.spellName = id.ToString();
        c.id = id;
        // The id is laid out in rows of three, one per tier. For example, id 4 gives row 1 and
        // tier 2.
        c.tier = (int)id % 3 + 1;
        c.maxLevel = 5;
        int row = (int)id / 3;
        // The price rises 20 per row and 10 per tier within a row. For example, id 4 gives 20 +
        // 20·1 + 10·1 = 50 as the base, with 15 added per level.
        c.cost = new CostAttribute { baseValue = 20 + 20 * row + 10 * (c.tier - 1), valueIncrement = 15 };
        // A SPELL value without a case keeps an empty stat list, no description and the default
        // stageUnlock.
        switch (id)
        {
            case SPELL.Attack:
                // Arguments after the spell are day, mana, cooldown, damage multiple and
                // description. Each angle-bracket token in a description matches a statCodeName
                // added for that spell.
                Stats(c, 1, 10, 3, 2, "Strikes every enemy on the field for <damage> damage.");
                break;
            case SPELL.Fireball:
                // Extra stats come in groups of five: code, display name, level-1 value, per-level
                // change and unit. The numbers must be float literals because Stats unboxes them
                // with (float), and a boxed int would throw InvalidCastException.
                Stats(c, 2, 15, 5, 3, "A fireball: <damage> damage and a burn of <burn_damage> over <burn_duration>.",
                    "burn_damage", "Burn", 2f, 0.5f, "x", "burn_duration", "Burn time", 3f, 0f, "s");
                break;
            case SPELL.Fireblast:
                Stats(c, 3, 30, 10, 2, "Sets the field ablaze: <damage> damage and a burn of <burn_damage> over <burn_duration>.",
                    "burn_damage", "Burn", 3f, 1f, "x", "burn_duration", "Burn time", 4f, 0f, "s");
                break;
            case SPELL.IceShard:
                Stats(c, 2, 15, 6, 2, "An ice shard: <damage> damage, frozen for <freeze_duration>.",
                    "freeze_duration", "Freeze", 1.5f, 0.25f, "s");
                break;
            case SPELL.Frostbite:
                Stats(c, 3, 20, 8, 1.5f, "Three shards in a row: <damage> damage each, frozen for <freeze_duration>.",
                    "freeze_duration", "Freeze", 1f, 0.25f, "s");
                break;
            case SPELL.Blizzard:
                Stats(c, 4, 35, 12, 2, "Shards sweep the field: <damage> damage, frozen for <freeze_duration>.",
                    "freeze_duration", "Freeze", 2f, 0.25f, "s");
                break;
            case SPELL.Gust:
                Stats(c, 3, 15, 6, 1, "A gust rolls forward: <damage> damage, pushed back <knockback>.",
                    "knockback", "Knockback", 2f, 0.25f, "");
                break;
            case SPELL.Gale:
                Stats(c, 4, 20, 8, 1.5f, "A gale rolls forward: <damage> damage, pushed back <knockback>.",
                    "knockback", "Knockback", 3f, 0.25f, "");
                break;
            case SPELL.Tornado:
                Stats(c, 5, 30, 10, 4, "A whirlwind pulls enemies in: <damage> damage over <duration>.",
                    "duration", "Duration", 2f, 0f, "s");
                break;
            case SPELL.Zap:
                Stats(c, 4, 15, 5, 2, "A bolt: <damage> damage and <bloodrazor> of the target's health.",
                    "bloodrazor", "Health cut", 5f, 1f, "%");
                break;
            case SPELL.Bloodrazor:
                Stats(c, 5, 30, 12, 1, "Lightning on every enemy: <damage> damage and <bloodrazor> of its health.",
                    "bloodrazor", "Health cut", 10f, 2f, "%");
                break;
            case SPELL.Storm:
                Stats(c, 6, 35, 10, 2, "Three bolts in a row: <damage> damage and <bloodrazor> of the target's health.",
                    "bloodrazor", "Health cut", 5f, 1f, "%");
                break;
            case SPELL.Smite:
                Stats(c, 6, 20, 6, 5, "A beam from above: <damage> damage in a column.");
                break;
            case SPELL.Genesis:
                Stats(c, 7, 30, 12, 4, "A sacred circle: <damage> damage over <duration>, slowing by <slow_percent>.",
                    "duration", "Duration", 3f, 0f, "s", "slow_percent", "Slow", 40f, 5f, "%");
                break;
            case SPELL.Revelation:
                Stats(c, 8, 40, 15, 6, "Light floods the field: <damage> damage over <duration>, slowing by <slow_percent>.",
                    "duration", "Duration", 3f, 0f, "s", "slow_percent", "Slow", 50f, 5f, "%");
                break;
        }
        return c;
    }

    /// <summary>
    /// The common stats (mana, cooldown falling 0.25 s a level, damage rising 0.5 a level as a
    /// multiple of the player's damage) and the spell's own: code, name, level 1, per level, unit.
    /// </summary>
    private static void Stats(SpellContent c, int day, float mana, float cooldown, float damage, string description, params object[] own)
    {
        // The day argument becomes stageUnlock; the lock rows in Tab are given the directory,
        // presumably to read these days.
        c.stageUnlock = day;
        c.description = description;
        c.statList.Add(Stat("mana_cost", "Mana", mana, 0, ""));
        c.statList.Add(Stat("cooldown", "Cooldown", cooldown, -0.25f, "s"));
        c.statList.Add(Stat("damage", "Damage", damage, 0.5f, "x"));
        // The loop reads only complete groups of five; a trailing partial group is ignored without
        // error.
        for (int i = 0; i + 4 < own.Length; i += 5)
        {
            c.statList.Add(Stat((string)own[i], (string)own[i + 1], (float)own[i + 2], (float)own[i + 3], (string)own[i + 4]));
        }
    }

    private static UpgradableAttribute Stat(string code, string name, float level1, float perLevel, string unit)
    {
        UpgradableAttribute stat = new UpgradableAttribute { statName = name, statCodeName = code };
        // The base is shifted back one step so that base plus one increment equals the level-1
        // value. For example, damage 2 with +0.5 gives base 1.5 and increment 0.5.
        stat.statValue.baseValue = level1 - perLevel;
        stat.statValue.valueIncrement = perLevel;
        // The "0.##" format shows at most two decimals, so 1.50 prints as 1.5.
        stat.statValue.valueFormat = "0.##";
        // The unit "x" is moved into valueOperator and leaves valueUnit empty. Any other unit,
        // including "", stays as the unit with no operator.
        stat.statValue.valueUnit = unit == "x" ? "" : unit;
        stat.statValue.valueOperator = unit == "x" ? "x" : "";
        return stat;
    }

    /// <summary>
    /// The Spells tab (a ShopTab opening on day 2): the tier lists, the loadout of six slots (the
    /// locked ones hold a "BuySpellSlot" button), the cancel area to unequip, the drag hint and the
    /// day locks. Rows are named "Spell&lt;Name&gt;" with an "Upgrade&lt;Name&gt;" button; slots "SpellSlot1".."6".
    /// </summary>
    public static void Tab(ShopScene s)
    {
        // The tab builds on the shared directory, so Directory must be able to build here even
        // when the campaign has not run.
        SpellDirectory dir = Directory().GetComponent<SpellDirectory>();
        // The tab unlocks on day 2 and slides in over 0.3 s. ShopScene.Tab also reads
        // s.achievements and s.quests, so those must already be set.
        SpellTab tab = s.Tab<SpellTab>("SpellTab", Shop.Tab.SPELL, 2, 0.3f);
        Transform t = tab.transform;
        AudioSource audioSource = Build.Add<AudioSource>(tab.gameObject);
        // The tab is stored on the scene before its fields are filled; later parts such as Finish
        // see this same object.
        s.spellTab = tab;

        SpellUIList list = Build.Child<SpellUIList>(t, "SpellList");
        RectTransform[] content = new RectTransform[3];
        Button[] tiers = new Button[3];
        Canvas[] lists = new Canvas[3];
        NotificationBubble[] badges = new NotificationBubble[3];
        for (int i = 0; i < 3; i++)
        {
            // The tier buttons sit at x = -300, 0 and 300. Each one passes its index i to
            // SpellUIList.OnTierButton.
            tiers[i] = Build.Button(t, "Tier" + (i + 1), list, "OnTierButton", i);
            tiers[i].transform.localPosition = new Vector3(300 * (i - 1), 440, 0);
            badges[i] = Build.Fill(Build.Child<NotificationBubble>(tiers[i], "Tier" + (i + 1) + "Badge"));
            // The visibility flag is true only for tier 0's canvas, so the first tier is the one
            // shown on first build.
            lists[i] = Build.Canvas(list.transform, "Tier" + (i + 1) + "List", i == 0);
            content[i] = (RectTransform)Build.Object("Tier" + (i + 1) + "Rows", lists[i].transform).transform;
            content[i].localPosition = new Vector3(0, 360, 0);
        }
        // These four arrays are parallel: index i holds tier i's rows, button, canvas and badge.
        // "SpellUIPrefab" receives the cached Row template.
        Build.Set(list, "Content", content, "tierButton", tiers, "scrollRect", lists, "tierNotif", badges,
            "notif", Build.Fill(Build.Child<NotificationBubble>(t, "SpellBadge")), "tierButtonSelectedSprite", new Sprite(),
            "SpellUIPrefab", Row());

        SpellLoadoutManager loadout = Build.Child<SpellLoadoutManager>(t, "SpellLoadout");
        loadout.transform.localPosition = new Vector3(0, -380, 0);
        for (int i = 0; i < 6; i++)
        {
            GameObject slot = Build.Object("SpellSlot" + (i + 1), loadout.transform);
            // The six slots are 150 apart at x = -375 to 375, centred under the tab.
            slot.transform.localPosition = new Vector3(150 * i - 375, 0, 0);
            Build.Add<Image>(slot);
            Build.Add<Button>(slot);
            Build.Add<EventTrigger>(slot);
            GameObject locked = Build.Object("SlotLock" + (i + 1), slot.transform);
            // Every slot carries its own lock child with a buy button, and all six call the same
            // tab.PurchaseSpellSlot.
            Build.Button(locked.transform, "BuySpellSlot", tab.PurchaseSpellSlot);
            // SPELL.Null marks a slot with no equipped spell.
            Build.Set(Build.Add<SpellLoadoutUI>(slot), "lockChild", locked, "id", SPELL.Null);
        }

        GameObject cancel = Build.Object("SpellCancel", t);
        cancel.transform.localPosition = new Vector3(0, -230, 0);
        Build.Add<Image>(cancel);
        EventTrigger cancelEvents = Build.Add<EventTrigger>(cancel);
        // Entering and leaving the cancel area call the tab directly through lambdas. The area
        // starts hidden, as does the dragged-spell image below.
        Entry(cancelEvents, EventTriggerType.PointerEnter, _ => tab.OnSpellCancelEnter());
        Entry(cancelEvents, EventTriggerType.PointerExit, _ => tab.OnSpellCancelExit());
        cancel.SetActive(false);
        Image dragged = Build.Add<Image>(Build.Object("DraggedSpell", t));
        dragged.gameObject.SetActive(false);

        GameObject hint = Build.Object("DragGesture", t);
        hint.transform.localPosition = new Vector3(0, -300, 0);
        Build.Add<Image>(hint);
        // The hint sits between the cancel area (y -230) and the loadout (y -380), and fades over
        // 0.5 s through its FadeScript.
        DragGesture gesture = Build.Set(Build.Add<DragGesture>(hint), "lerp", Build.Set(Build.Add<FadeScript>(hint), "onEnable", false, "time", 0.5f));

        SpellLockManager locks = Build.Child<SpellLockManager>(t, "SpellLocks");
        LockVisual[] visuals = new LockVisual[5];
        for (int r = 0; r < 5; r++)
        {
            GameObject go = Build.Object("SpellLock" + (r + 1), locks.transform);
            // The five lock rows run from y 352 down to -88 in 110 steps, matching row = id / 3
            // top to bottom; "ascendingList" keeps that order.
            go.transform.localPosition = new Vector3(0, 352 - 110 * r, 0);
            Image hitbox = Build.Add<Image>(go);
            visuals[r] = Build.Set(Build.Add<LockVisual>(go), "hitboxImage", hitbox,
                "fadeScript", Build.Set(Build.Add<FadeScript>(go), "onEnable", false),
                "dayText", Build.Text(go.transform, "SpellLockDay" + (r + 1)),
                "lockImage", Build.Add<Image>(Build.Object("LockIcon", go.transform)));
        }
        Build.Set(locks, "ascendingList", visuals, "directory", dir);

        SpellTabAudioClips audio = new SpellTabAudioClips { equipSpell = new RandomAudioClip(), slotUnlock = new AudioClip() };
        audio.equipSpell.audioClip = new[] { new AudioClip() };
        // This reads s.unlockQueue and s.purchase, so it must run after the parts that set them.
        // ShopScene.Build calls it after StoreParts.Shared and ShopParts.Frame.
        Build.Set(tab, "spellUnlock", s.unlockQueue, "directory", dir, "spellList", list, "spellLoadout", loadout,
            "slotCost", new List<int> { 20, 40, 60, 80, 100 }, "draggedSpell", dragged, "spellCancel", cancel,
            "purchasePopup", s.purchase, "audioSource", audioSource, "spellTabAudio", audio,
            "dragGesture", gesture, "spellLock", locks, "pressAndHoldTime", 0.5f);
    }

    private static void Entry(EventTrigger events, EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> call)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddListener(call);
        events.triggers.Add(entry);
    }

    /// <summary>
    /// This overload registers by target and method name instead of a delegate. The names passed to
    /// it, such as "ShowUpgradedDesc", must match methods on the target.
    /// </summary>
    private static void Entry(EventTrigger events, EventTriggerType type, Object target, string method)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddPersistentListener(target, method);
        events.triggers.Add(entry);
    }

    /// <summary>
    /// A row of the spell list: icon, lock, five rank pips, texts, and the buy/upgrade button (its
    /// listener is added by SpellUI). Hovering shows the next level. A copy is named after its spell
    /// when it shows, so the device can find it.
    /// </summary>
    private static GameObject Row()
    {
        if (row != null)
        {
            return row;
        }
        // The row template is built once. The list instantiates it per spell through the
        // "SpellUIPrefab" field.
        row = Host.CreatePrefab("SpellRow", true);
        Transform t = row.transform;
        Build.Add<Image>(row);
        Build.Add<Button>(row);
        Transform rank = Build.Object("Rank", t).transform;
        // There are five pips, matching the maxLevel of 5 that Content gives every spell.
        for (int i = 0; i < 5; i++)
        {
            Build.Object("Pip" + (i + 1), rank);
        }
        Button upgrade = Build.Button(t, "Upgrade");
        // The upgrade button starts disabled; per the summary, SpellUI adds its listener.
        upgrade.interactable = false;
        upgrade.transform.localPosition = new Vector3(380, 0, 0);
        GameObject coin = Build.Object("Coin", upgrade.transform);
        Build.Set(Build.Add<SpellUpgradeButton>(upgrade.gameObject), "coinImage", coin, "costText", Build.Text(coin.transform, "Price"),
            "maxedGo", Build.Text(upgrade.transform, "Max", "MAX").gameObject);
        TextMeshProUGUI desc = Build.Text(t, "Desc");
        TextMeshProUGUI mana = Build.Text(t, "ManaCost");
        SpellUI ui = Build.Add<SpellUI>(row);
        // On SpellUI, "costText" holds the mana text, not the price. The price text is the
        // SpellUpgradeButton's own costText.
        Build.Set(ui, "lockGo", Build.Object("Lock", t), "icon", Build.Add<Image>(Build.Object("Icon", t)), "rank", rank,
            "nameText", Build.Text(t, "Name"), "descText", desc, "costText", mana, "cooldownText", Build.Text(t, "Cooldown"),
            "upgradeButton", upgrade.GetComponent<SpellUpgradeButton>(),
            "descLerp", Pop(desc.gameObject), "costLerp", Pop(mana.gameObject));
        EventTrigger events = Build.Add<EventTrigger>(row);
        Entry(events, EventTriggerType.PointerEnter, ui, "ShowUpgradedDesc");
        Entry(events, EventTriggerType.PointerExit, ui, "ShowNormalDesc");
        // The animator event at time 0 runs NameRow on each copy. It reads ui.spellName, so the
        // copy must already hold its spell by then.
        Build.Add<Animator>(row).AddEvent(go => NameRow(go.GetComponent<SpellUI>()), null, 0);
        return row;
    }

    private static EaseOutBackScale Pop(GameObject go)
    {
        // The pop grows from 80% to full scale over 0.2 s with an ease-out-back curve.
        return Build.Set(Build.Add<EaseOutBackScale>(go), "onEnable", false, "time", 0.2f, "startScale", new Vector3(0.8f, 0.8f, 1));
    }

    /// <summary>
    /// A row named Fireball becomes "SpellFireball", "UpgradeFireball", "FireballDesc",
    /// "FireballMana", "FireballCooldown" and "FireballPrice". Each Build.Get key must match a
    /// field set in Row.
    /// </summary>
    private static void NameRow(SpellUI ui)
    {
        string name = ui.spellName;
        ui.gameObject.name = "Spell" + name;
        Build.Get<Component>(ui, "upgradeButton").gameObject.name = "Upgrade" + name;
        Build.Get<Component>(ui, "descText").gameObject.name = name + "Desc";
        Build.Get<Component>(ui, "costText").gameObject.name = name + "Mana";
        Build.Get<Component>(ui, "cooldownText").gameObject.name = name + "Cooldown";
        Build.Get<Component>(Build.Get<SpellUpgradeButton>(ui, "upgradeButton"), "costText").gameObject.name = name + "Price";
    }

    /// <summary>
    /// The campaign's spells: the SpellManager the spells live under and the spell bar at the bottom
    /// of the screen (one button per equipped spell, named "Cast&lt;Name&gt;").
    /// </summary>
    public static SpellHUDManager Battle(Transform ui)
    {
        // The SpellManager gets its own object with no ui parent, unlike the bar.
        Build.Add<SpellManager>(Build.Object("SpellManager"));
        GameObject bar = Build.Object("SpellBar", ui, true);
        bar.transform.localPosition = new Vector3(0, -430, 0);
        // Buttons are spaced 170 apart, and the directory comes from the same cached template the
        // shop uses.
        return Build.Set(Build.Add<SpellHUDManager>(bar), "directory", Directory().GetComponent<SpellDirectory>(),
            "hudPrefab", Hud(), "distBetweenHUD", 170f);
    }

    /// <summary>
    /// A spell button: pressing casts (or starts the drag), leaving it while pressed arms a drag
    /// cast, coming back cancels it.
    /// </summary>
    private static GameObject Hud()
    {
        if (hud != null)
        {
            return hud;
        }
        hud = Host.CreatePrefab("SpellHUD", true);
        Transform t = hud.transform;
        Build.Add<Image>(hud);
        Image fill = Build.Add<Image>(Build.Object("CooldownFill", t));
        // A fill of 0 means the button shows no cooldown until SpellHUD changes it.
        fill.fillAmount = 0;
        SpellHUD spell = Build.Add<SpellHUD>(hud);
        Build.Set(spell, "cooldownVisual", fill, "cooldownText", Build.Text(t, "Cooldown"), "oomOverlay", Build.Object("OutOfMana", t),
            "spellIcon", Build.Add<Image>(Build.Object("Icon", t)), "manaCostText", Build.Text(t, "ManaCost"));
        EventTrigger events = Build.Add<EventTrigger>(hud);
        // These three pointer events drive press, drag-arm and cancel through SpellHUD methods
        // bound by name.
        Entry(events, EventTriggerType.PointerDown, spell, "OnPointerDown");
        Entry(events, EventTriggerType.PointerEnter, spell, "OnPointerEnter");
        Entry(events, EventTriggerType.PointerExit, spell, "OnPointerExit");
        Build.Add<Animator>(hud).AddEvent(go => NameHud(go.GetComponent<SpellHUD>()), null, 0);
        return hud;
    }

    private static void NameHud(SpellHUD spell)
    {
        // The name comes from the GameObject in the "spellPrefab" field, so a prefab named
        // Fireball gives "CastFireball", "FireballCooldown", "FireballMana" and
        // "FireballOutOfMana".
        string name = Build.Get<GameObject>(spell, "spellPrefab").name;
        spell.gameObject.name = "Cast" + name;
        Build.Get<Component>(spell, "cooldownText").gameObject.name = name + "Cooldown";
        Build.Get<Component>(spell, "manaCostText").gameObject.name = name + "Mana";
        Build.Get<GameObject>(spell, "oomOverlay").name = name + "OutOfMana";
    }
}

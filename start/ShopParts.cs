// The shop's frame (header, tab buttons, the unlock animations), its stats and skills tabs, the rewind
// and the small screens, and the stat, skill and resource directories, as the shop scene file and
// those prefabs would hold them.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the shop's shared data prefabs, its frame and several of its tabs from fixed tables.
/// StatDirectory and SkillDirectory turn the Stats and Skills rows into content objects by index,
/// so row order must follow STAT and SKILL. Those two, Formulas, SkillRow and RewindAnim are each
/// built once and then cached in static fields. Frame has to run before StatsTab, whose statUnlock
/// field takes s.unlockQueue. Finish, which reads every tab on the ShopScene, wires up the shop's
/// contents, the tab locks, the rewind and the small screens.
/// </summary>
public static class ShopParts
{
    /// <summary>The tab buttons, in Shop.Tab order.</summary>
    private static readonly string[] TabNames = { "StatsTab", "SpellsTab", "WeaponsTab", "HeroesTab", "SkillsTab" };

    // In STAT order: name, value base, increment per level, format, unit, cost base, cost increment,
    // cost exponent, cap (0 = none), day unlocked.
    private static readonly object[][] Stats =
    {
        new object[] { "Damage", 10f, 2f, "F0", "", 10f, 5f, 1.2f, 0, 1 },
        new object[] { "Critical Damage", 200f, 10f, "F0", "%", 30f, 8f, 1.25f, 0, 3 },
        new object[] { "Fire Rate", 2f, 0.2f, "F1", "/s", 15f, 6f, 1.2f, 0, 1 },
        new object[] { "Knockback", 0f, 0.1f, "F1", "", 20f, 6f, 1.25f, 0, 4 },
        new object[] { "Critical Rate", 5f, 1f, "F0", "%", 25f, 7f, 1.25f, 45, 2 },
        new object[] { "Projectiles", 0f, 1f, "F0", "", 100f, 40f, 1.3f, 10, 7 },
        new object[] { "Health", 100f, 20f, "F0", "", 15f, 6f, 1.2f, 0, 5 },
        new object[] { "Mana", 100f, 10f, "F0", "", 15f, 6f, 1.2f, 0, 6 },
    };

    // In SKILL order: name, base (1 for multipliers), increment per level, operator, unit, format,
    // level cap (0 = none). Elixir cost per level: 2 + 2 x level.
    private static readonly object[][] Skills =
    {
        new object[] { "Damage", 1f, 0.1f, "x", "", "F1", 0 },
        new object[] { "Fire Rate", 0f, 0.1f, "+", "/s", "F1", 0 },
        new object[] { "Critical Chance", 0f, 1f, "+", "%", "F0", 20 },
        new object[] { "Critical Damage", 0f, 10f, "+", "%", "F0", 0 },
        new object[] { "Knockback", 0f, 0.1f, "+", "", "F1", 0 },
        new object[] { "Health", 0f, 20f, "+", "", "F0", 0 },
        new object[] { "Mana", 0f, 10f, "+", "", "F0", 0 },
        new object[] { "Mana Regen", 0f, 0.1f, "+", "/s", "F1", 0 },
        new object[] { "Hero Damage", 1f, 0.1f, "x", "", "F1", 0 },
        new object[] { "Spell Damage", 1f, 0.1f, "x", "", "F1", 0 },
        new object[] { "Spell Cooldown", 0f, 2f, "-", "%", "F0", 10 },
        new object[] { "Mob Damage", 1f, 0.1f, "x", "", "F1", 0 },
        new object[] { "Boss Damage", 1f, 0.1f, "x", "", "F1", 0 },
        new object[] { "Gold", 1f, 0.1f, "x", "", "F1", 0 },
        new object[] { "Elixir", 1f, 0.1f, "x", "", "F1", 0 },
        new object[] { "Days Kept on Rewind", 0f, 5f, "", "%", "F0", 10 },
    };

    /// <summary>
    /// Each cache is null until its builder first runs, and afterwards it holds that prefab.
    /// </summary>
    private static GameObject statDirectory;
    private static GameObject skillDirectory;
    private static GameObject formulas;
    private static GameObject skillRow;
    private static GameObject rewindAnim;

    /// <summary>
    /// The eight stats, in STAT order; Damage and FireRate open on day 1, the others on days 2 to 7.
    /// </summary>
    public static GameObject StatDirectory()
    {
        if (statDirectory == null)
        {
            statDirectory = Host.CreatePrefab("StatDirectory");
            StatDirectoryNode[] node = new StatDirectoryNode[Stats.Length];
            for (int i = 0; i < Stats.Length; i++)
            {
                object[] s = Stats[i];
                // Each stat object is a child named after its STAT value, and the table row at the
                // same index supplies its data.
                GameObject go = Build.Object(((STAT)i).ToString(), statDirectory.transform);
                // Only the ProjectileCount entry gets the ProjectileStatContent subclass; every
                // other stat uses plain StatContent.
                StatContent content = (STAT)i == STAT.ProjectileCount ? Build.Add<ProjectileStatContent>(go) : Build.Add<StatContent>(go);
                content.id = (STAT)i;
                content.statName = (string)s[0];
                content.statImage = new Sprite();
                // These casts unbox, so each cell must have exactly the type read here. Values
                // written as 10f are floats, while the cap and the day are ints. A plain 10 in a
                // float column would throw InvalidCastException.
                content.value = new PlayerAttributeValue { baseValue = (float)s[1], valueIncrement = (float)s[2], valueFormat = (string)s[3], valueUnit = (string)s[4] };
                // Cost comes from columns five to seven. For example, Damage has cost base 10,
                // increment 5 and exponent 1.2.
                content.cost = new CostAttribute { baseValue = (float)s[5], valueIncrement = (float)s[6], valueExponentialIncrement = (float)s[7] };
                content.cap = (int)s[8];
                content.dayUnlock = (int)s[9];
                // Nodes are stored by index, so node[i].id always equals (STAT)i.
                node[i] = new StatDirectoryNode { id = (STAT)i, content = content };
            }
            Build.Set(Build.Add<StatDirectory>(statDirectory), "node", node);
        }
        return statDirectory;
    }

    /// <summary>
    /// The sixteen skills, in SKILL order; multipliers start at 1.
    /// </summary>
    public static GameObject SkillDirectory()
    {
        if (skillDirectory == null)
        {
            skillDirectory = Host.CreatePrefab("SkillDirectory");
            SkillContent[] node = new SkillContent[Skills.Length];
            for (int i = 0; i < Skills.Length; i++)
            {
                object[] s = Skills[i];
                // Every skill gets the same cost, base 2 and increment 2. The table row fills only
                // the value, the name and the level cap, and the name is reused as valueText.
                node[i] = new SkillContent
                {
                    id = (SKILL)i,
                    icon = new Sprite(),
                    name = (string)s[0],
                    levelCap = (int)s[6],
                    value = new SkillAttribute { baseValue = (float)s[1], valueIncrement = (float)s[2], valueOperator = (string)s[3], valueUnit = (string)s[4], valueFormat = (string)s[5], valueText = (string)s[0] },
                    cost = new CostAttribute { baseValue = 2f, valueIncrement = 2f },
                };
            }
            Build.Set(Build.Add<SkillDirectory>(skillDirectory), "node", node);
        }
        return skillDirectory;
    }

    /// <summary>
    /// Day gold 20 + 5 x day; the rewind opens on day 10 and pays 10 + (day / 5)^2 elixir; the n-th
    /// skill costs 5 x n elixir.
    /// </summary>
    public static ResourceDirectory Formulas()
    {
        if (formulas == null)
        {
            formulas = Host.CreatePrefab("ResourceDirectory");
            // The elixir equation is set by field name through Build.Set, while the two
            // SimpleEquations use object initializers. By the formula above, day 20 would give 10
            // + 4^2 = 26.
            object elixir = new DivisorExponentEquation();
            Build.Set(elixir, "constant", 10f, "divisor", 5f, "exponent", 2f);
            // minStage 10 is the day the rewind opens. With constant 0 and linear 5, the formula
            // above makes the third skill cost 15.
            Build.Set(Build.Add<ResourceDirectory>(formulas),
                "stageGoldFormula", new SimpleEquation { constant = 20f, linear = 5f, exponential = 1f },
                "minStage", 10,
                "elixirFormula", elixir,
                "skillCostFormula", new SimpleEquation { constant = 0f, linear = 5f, exponential = 1f });
        }
        // Returns the component rather than the object, unlike StatDirectory and SkillDirectory.
        return formulas.GetComponent<ResourceDirectory>();
    }

    /// <summary>
    /// The Shop object: header, the five tab buttons, the unlock queue with its four animations and
    /// the dimmer they share.
    /// </summary>
    public static void Frame(ShopScene s)
    {
        Shop shop = Build.Add<Shop>(Build.Object("Shop", s.ui));
        TextMeshProUGUI header = Build.Text(shop.transform, "Header");
        FadeScript headerFade = Build.Set(Build.Add<FadeScript>(header.gameObject), "onEnable", false, "time", 0.3f);
        // The header moves from (0, 600) to (0, 480) through the ease-out-back component and also
        // carries a fade. Both have onEnable false and time 0.3.
        EaseOutBackPosition headerMove = Build.Set(Build.Add<EaseOutBackPosition>(header.gameObject),
            "onEnable", false, "time", 0.3f, "start", new Vector3(0, 600, 0), "end", new Vector3(0, 480, 0));

        Transform bar = Build.Object("Tabs", shop.transform).transform;
        ShopTabButton[] tabs = new ShopTabButton[TabNames.Length];
        // Each button's tab is its index cast to Shop.Tab, so TabNames must list the buttons in
        // that enum's order. Each click calls that button's own OnTab.
        for (int i = 0; i < tabs.Length; i++)
        {
            Button button = Build.Button(bar, TabNames[i]);
            tabs[i] = Build.Add<ShopTabButton>(button.gameObject);
            tabs[i].tab = (Shop.Tab)i;
            Build.Set(tabs[i], "shop", shop, "button", button);
            button.onClick.AddListener(tabs[i].OnTab);
        }

        Transform unlocks = Build.Object("Unlocks", s.ui).transform;
        // One dimmer popup under Unlocks is shared by all four animations, as are the overlay and
        // the effect transform beneath it.
        CanvasEvents dimmer = Build.Popup(unlocks, "Dimmer");
        Build.Add<Image>(dimmer.gameObject);
        Transform overlay = Build.Object("UnlockOverlay", unlocks).transform;
        Transform effect = Build.Object("UnlockEffect", overlay).transform;
        UnlockAnimQueue queue = Build.Add<UnlockAnimQueue>(Build.Object("UnlockQueue", unlocks));
        // Only the stat and spell animations also receive the shop.
        Build.Set(queue,
            "tabAnim", Unlock<TabUnlockAnim>(unlocks, dimmer, overlay, effect),
            "statAnim", Build.Set(Unlock<StatUnlockAnim>(unlocks, dimmer, overlay, effect), "shop", shop),
            "spellAnim", Build.Set(Unlock<SpellUnlockAnim>(unlocks, dimmer, overlay, effect), "shop", shop),
            "buttonAnim", Unlock<ButtonUnlockAnim>(unlocks, dimmer, overlay, effect));

        AudioSourceClipArray tabSound = Build.Fill(Build.Child<AudioSourceClipArray>(shop, "TabSound"));
        // tabs is assigned directly, not through Build.Set. TabLocks later finds the tab bar as
        // the parent of tabs[0].
        shop.tabs = tabs;
        shop.tabOriginalSprite = new Sprite();
        shop.tabPressedSprite = new Sprite();
        Build.Set(shop, "headerText", header, "headerLerp", headerFade, "headerLerp2", headerMove,
            "defaultTab", Shop.Tab.PLAYER, "changeTabAudio", tabSound, "unlockAnim", queue);
        s.shop = shop;
        s.unlockQueue = queue;
    }

    /// <summary>
    /// One unlock animation on its own object: the dimmer comes up when it begins and goes down
    /// near its end; its Animator's "Unlock" clip raises OnAnimPreEnd after 0.6 s and OnClose after 1 s.
    /// </summary>
    private static T Unlock<T>(Transform parent, CanvasEvents dimmer, Transform overlay, Transform effect) where T : UnlockAnim
    {
        GameObject go = Build.Object(typeof(T).Name, parent);
        // Both events sit on the same Unlock clip, OnAnimPreEnd at 0.6 and OnClose at 1.
        Animator animator = Build.Add<Animator>(go);
        animator.AddEvent("OnAnimPreEnd", "Unlock", 0.6f);
        animator.AddEvent("OnClose", "Unlock", 1f);
        T anim = Build.Add<T>(go);
        Build.Set(anim, "overlay", overlay, "effect", effect, "audioSource", Sound(go.transform, "UnlockSound"));
        // The begin event enables the shared dimmer and the pre-end event disables it.
        Build.Get<UnityEvent>(anim, "onAnimBegin").AddListener(dimmer.Enable);
        Build.Get<UnityEvent>(anim, "onAnimPreEnd").AddListener(dimmer.Disable);
        return anim;
    }

    private static AudioSourceComponent Sound(Transform parent, string name)
    {
        return Build.Fill(Build.Child<AudioSourceComponent>(parent, name));
    }

    /// <summary>
    /// The stats tab: a row per stat (name, value, next value, level, "Upgrade{STAT}" with its cost)
    /// and a lock showing the day the next one opens.
    /// </summary>
    public static void StatsTab(ShopScene s)
    {
        StatsTab tab = s.Tab<StatsTab>("StatsPanel", Shop.Tab.PLAYER, 0, 0.3f);
        StatDirectory directory = StatDirectory().GetComponent<StatDirectory>();
        StatUI[] rows = new StatUI[Stats.Length];
        List<StatLockVisual> locks = new List<StatLockVisual>();
        for (int i = 0; i < rows.Length; i++)
        {
            // Content comes from the directory, so the row, its name text and its lock all use the
            // same data as table row i.
            StatContent content = directory.Get((STAT)i).content;
            string key = ((STAT)i).ToString();
            GameObject row = Build.Object(key + "Row", tab.transform);
            ((RectTransform)row.transform).anchoredPosition = new Vector2(0, 350 - 100 * i);
            rows[i] = Build.Add<StatUI>(row);
            Build.Text(row.transform, key + "Name", content.statName);
            TextMeshProUGUI level = Build.Text(row.transform, key + "Level");
            Button button = Build.Button(row.transform, "Upgrade" + key);
            GameObject coin = Build.Object(key + "Coin", button.transform);
            Build.Add<Image>(coin);
            StatUpgradeButton upgrade = Build.Set(Build.Add<StatUpgradeButton>(button.gameObject), "button", button, "coinImage", coin,
                "costText", Build.Text(coin.transform, key + "Cost"), "maxedGo", Build.Text(button.transform, key + "Max", "MAX"));
            // levelGo and levelText both take the same Level text. Its FadeScript is added with no
            // fields set.
            Build.Set(rows[i], "content", content, "arrowGo", Build.Object(key + "Arrow", row.transform),
                "valueText", Build.Text(row.transform, key + "Value"), "nextValueText", Build.Text(row.transform, key + "Next"),
                "levelGo", level, "levelText", level, "levelLerp", Build.Add<FadeScript>(level.gameObject), "upgradeButton", upgrade);
            // Stats that open on day 1 get no lock. A lock is placed at its row's own position.
            if (content.dayUnlock > 1)
            {
                StatLockVisual visual = Lock<StatLockVisual>(tab.transform, key + "Lock");
                visual.id = (STAT)i;
                ((RectTransform)visual.transform).anchoredPosition = new Vector2(0, 350 - 100 * i);
                locks.Add(visual);
            }
        }
        // Locks are ordered by unlock day, not by STAT. With the table above the order is Critical
        // Rate (2), Critical Damage (3), Knockback (4), Health (5), Mana (6), Projectiles (7).
        locks.Sort((a, b) => directory.Get(a.id).content.dayUnlock.CompareTo(directory.Get(b.id).content.dayUnlock));
        StatLockManager statLock = Build.Set(Build.Add<StatLockManager>(Build.Object("StatLocks", tab.transform)),
            "ascendingList", locks.ToArray(), "directory", directory);
        // statUnlock is the queue built by Frame, so Frame has to run first or this field is set
        // to null.
        Build.Set(tab, "statUI", rows, "statLock", statLock, "statUnlock", s.unlockQueue);
        s.statsTab = tab;
    }

    /// <summary>
    /// A lock: its day text ("{name}Day"), icon, a hitbox that blocks taps, and the fade that shows
    /// or hides it.
    /// </summary>
    private static T Lock<T>(Transform parent, string name) where T : LockVisual
    {
        GameObject go = Build.Object(name, parent);
        // The CanvasGroup and the root Image, which serves as hitboxImage, sit on the lock object
        // itself; the icon is on a child.
        Build.Add<CanvasGroup>(go);
        Image hitbox = Build.Add<Image>(go);
        FadeScript fade = Build.Set(Build.Add<FadeScript>(go), "onEnable", false);
        Image icon = Build.Add<Image>(Build.Object(name + "Icon", go.transform));
        return Build.Set(Build.Add<T>(go), "dayText", Build.Text(go.transform, name + "Day"), "lockImage", icon,
            "hitboxImage", hitbox, "fadeScript", fade);
    }

    /// <summary>
    /// The skills tab (day 5): "DiscoverSkill" with its elixir cost, the list of owned skills (rows
    /// with "UpgradeSkill" and "RerollSkill"), the reveal popup closed by "CloseSkillReveal".
    /// </summary>
    public static void SkillTab(ShopScene s)
    {
        // The skills panel is the TREE tab, registered with 5 as its third argument, the day its
        // summary gives.
        SkillTab tab = s.Tab<SkillTab>("SkillsPanel", Shop.Tab.TREE, 5, 0.3f);
        Button discover = Build.Button(tab.transform, "DiscoverSkill", tab.DiscoverSkill);
        DiscoverSkillButton discoverButton = Build.Set(Build.Add<DiscoverSkillButton>(discover.gameObject), "button", discover,
            "costText", Build.Text(discover.transform, "DiscoverCost"));
        SkillList list = Build.Child<SkillList>(tab, "SkillList");
        // Rows use the cached SkillRow prefab, and advance is 100.
        Build.Set(list, "skillUIprefab", SkillRow(), "rectTransform", list.transform, "advance", 100f);

        CanvasEvents events = Build.Popup(s.ui, "SkillReveal");
        DiscoverSkillAnim anim = Build.Add<DiscoverSkillAnim>(events.gameObject);
        Animator explosion = Build.Child<Animator>(events, "Explosion");
        explosion.gameObject.SetActive(false);
        Image icon = Build.Child<Image>(events, "NewSkillIcon");
        TextMeshProUGUI header = Build.Text(events.transform, "SkillRevealHeader", "NEW SKILL");
        TextMeshProUGUI name = Build.Text(events.transform, "NewSkillName");
        TextMeshProUGUI value = Build.Text(events.transform, "NewSkillValue");
        Build.Set(anim, "tab", tab, "closeButton", Build.Button(events.transform, "CloseSkillReveal", anim.OnClose),
            "headerFade", Faded(header), "skillNameFade", Faded(name), "skillValueFade", Faded(value),
            "explosionAnim", explosion, "iconGo", icon.gameObject, "iconImage", icon, "skillNameText", name, "skillValueText", value,
            "audioSource", Sound(events.transform, "SkillRevealSound"));
        // Enable is added to onAnimBegin before OnDiscoverSkillAnimBegin, and onAnimEnd disables
        // the popup. The explosion starts inactive.
        Build.Get<UnityEvent>(anim, "onAnimBegin").AddListener(events.Enable);
        Build.Get<UnityEvent>(anim, "onAnimBegin").AddListener(anim.OnDiscoverSkillAnimBegin);
        Build.Get<UnityEvent>(anim, "onAnimEnd").AddListener(events.Disable);

        // directory is the SkillDirectory object, formula is the ResourceDirectory component, and
        // rerollCost has four entries.
        Build.Set(tab, "directory", SkillDirectory(), "formula", Formulas(), "discoverButton", discoverButton, "skillList", list,
            "discoverAnim", anim, "skillsDiscoveredText", Build.Text(tab.transform, "SkillsFound"), "purchasePopup", s.purchase,
            "rerollCost", new List<int> { 10, 20, 30, 50 });
        s.skillTab = tab;
    }

    private static FadeScript Faded(Component text)
    {
        // Each reveal text fades with onEnable false and time 0.3, like the header in Frame.
        return Build.Set(Build.Add<FadeScript>(text.gameObject), "onEnable", false, "time", 0.3f);
    }

    /// <summary>
    /// A skill row: icon, name, value, level, the elixir cost or "MAX", reroll and upgrade.
    /// </summary>
    private static GameObject SkillRow()
    {
        // Built once; SkillTab is the only caller and hands the same prefab to its SkillList.
        if (skillRow == null)
        {
            skillRow = Host.CreatePrefab("SkillRow", true);
            Transform t = skillRow.transform;
            SkillUI row = Build.Add<SkillUI>(skillRow);
            // The MAX text and the SkillElixir group are separate objects, and the cost text is
            // inside the elixir group.
            TextMeshProUGUI max = Build.Text(t, "SkillMax", "MAX");
            GameObject elixir = Build.Object("SkillElixir", t);
            Build.Set(row, "iconImage", Build.Add<Image>(Build.Object("SkillIcon", t)), "titleText", Build.Text(t, "SkillName"),
                "valueText", Build.Text(t, "SkillValue"), "levelText", Build.Text(t, "SkillLevel"), "elixirGo", elixir,
                "maxGo", max, "costText", Build.Text(elixir.transform, "SkillCost"),
                "rerollButton", Build.Button(t, "RerollSkill"), "upgradeButton", Build.Button(t, "UpgradeSkill", row, "Upgrade"));
        }
        return skillRow;
    }

    /// <summary>
    /// The shop's remaining fields and the small screens: tab locks, the rewind and headstart (in the
    /// skills tab), "Audio", "Website", the review popup, "Play" (the mode choice with "Campaign"),
    /// Escape, and "Leaderboard".
    /// </summary>
    public static void Finish(ShopScene s)
    {
        // Both arrays follow Shop.Tab order, like TabNames. Stats and Spells show gold, Weapons
        // shows crates, Heroes shows tickets and Skills shows elixir. Every tab must already be on
        // s, since TabLocks calls GetDayUnlocked on each entry.
        ShopTab[] contents = { s.statsTab, s.spellTab, s.weaponTab, s.heroTab, s.skillTab };
        Resource[] shown = { Resource.GOLD, Resource.GOLD, Resource.CRATE, Resource.TICKET, Resource.ELIXIR };
        ResourceBar[] bars = new ResourceBar[shown.Length];
        for (int i = 0; i < bars.Length; i++)
        {
            // resourceBars is indexed by the integer value of each Resource.
            bars[i] = s.resourceBars[(int)shown[i]];
        }
        Build.Set(s.shop, "contents", contents, "resourceBar", bars, "achievementList", s.achievements, "questList", s.quests,
            "unlockableButtons", s.unlockableButtons, "dailiesManager", s.dailies, "notifications", s.notifications,
            "tabLock", TabLocks(s, contents));
        // The spell unlock animation gets the spellList read from the already-built spell tab.
        Build.Set(Build.Get<SpellUnlockAnim>(s.unlockQueue, "spellAnim"), "spellList", Build.Get<SpellUIList>(s.spellTab, "spellList"));
        // The rewind and headstart controls go inside the skills panel, so SkillTab must have run.
        Rewind(s, s.skillTab.transform);

        Transform top = s.shop.transform;
        Button audio = Build.Button(top, "Audio");
        AudioButton audioButton = Build.Set(Build.Add<AudioButton>(audio.gameObject), "image", audio.GetComponent<Image>(),
            "audioOnSprite", new Sprite(), "audioOffSprite", new Sprite());
        audio.onClick.AddListener(audioButton.ToggleAudio);
        // The Website button opens the link held by a Link child of the shop.
        Build.Button(top, "Website", Link(top, "https://example.com/tapdefence").OnOpenURL);

        CanvasEvents reviewEvents = Build.Popup(s.ui, "ReviewPopup");
        ReviewPrompt prompt = Build.Set(Build.Add<ReviewPrompt>(reviewEvents.gameObject), "unlockAnim", s.unlockQueue, "reviewCanvas", reviewEvents);
        Build.Text(reviewEvents.transform, "ReviewText", "Enjoying the game? Rate it!");
        // Rate runs three listeners in the order they were added: OnReviewAccept, opening the
        // review link, then closing the popup. NotNow calls OnReviewClose and then closes it.
        Button rate = Build.Button(reviewEvents.transform, "RateGame", prompt.OnReviewAccept);
        rate.onClick.AddListener(Link(reviewEvents.transform, "https://example.com/tapdefence/review").OnOpenURL);
        rate.onClick.AddListener(reviewEvents.Disable);
        Button later = Build.Button(reviewEvents.transform, "NotNow", prompt.OnReviewClose);
        later.onClick.AddListener(reviewEvents.Disable);

        CanvasEvents modeEvents = Build.Popup(s.ui, "ModeSelect");
        GamemodeSelection selection = Build.Set(Build.Add<GamemodeSelection>(modeEvents.gameObject), "confirmationPopup", s.confirmation,
            "transition", s.transition, "campaignDay", Build.Text(modeEvents.transform, "CampaignDay"));
        // OnCanvasEnabled is hooked to the popup's onEnable event; the Play button only enables
        // the popup.
        Build.Get<UnityEvent>(modeEvents, "onEnable").AddListener(selection.OnCanvasEnabled);
        Build.Button(modeEvents.transform, "Campaign", selection.OnCampaign);
        Build.Button(modeEvents.transform, "CloseModes", modeEvents.Disable);
        Build.Button(top, "Play", modeEvents.Enable);

        // The Escape handler sits on its own object under the UI and shares the confirmation popup
        // and the transition.
        Build.Set(Build.Add<ShopEscapeKey>(Build.Object("EscapeKey", s.ui)), "confirmationPopup", s.confirmation, "sceneTransition", s.transition);
        LeaderboardUI leaderboard = Build.Set(Build.Add<LeaderboardUI>(Build.Object("Leaderboards", top)), "confirmationPopup", s.confirmation);
        Build.Button(top, "Leaderboard", leaderboard.ShowLeaderboard);
    }

    private static OpenURL Link(Transform parent, string url)
    {
        return Build.Set(Build.Add<OpenURL>(Build.Object("Link", parent)), "url", url);
    }

    /// <summary>
    /// A lock over each tab button that opens after day 0 ("{Tab}Lock", its day in "{Tab}LockDay"),
    /// in the order the tabs open.
    /// </summary>
    private static TabLockManager TabLocks(ShopScene s, ShopTab[] contents)
    {
        // The tab bar is found as the parent of the first tab button, which Frame placed under
        // Tabs.
        Transform bar = s.shop.tabs[0].transform.parent;
        List<TabLockVisual> locks = new List<TabLockVisual>();
        for (int i = 0; i < contents.Length; i++)
        {
            // Only tabs whose GetDayUnlocked returns more than 0 get a lock.
            if (contents[i].GetDayUnlocked() > 0)
            {
                // The lock name comes from the button name, so HeroesTab becomes HeroesLock. It is
                // parented to the bar beside the buttons.
                TabLockVisual visual = Lock<TabLockVisual>(bar, TabNames[i].Replace("Tab", "Lock"));
                visual.tab = contents[i];
                locks.Add(visual);
            }
        }
        // Sorted by that same day, so ascendingList runs from the earliest tab to open to the
        // latest.
        locks.Sort((a, b) => a.tab.GetDayUnlocked().CompareTo(b.tab.GetDayUnlocked()));
        return Build.Set(Build.Add<TabLockManager>(Build.Object("TabLocks", bar)), "ascendingList", locks.ToArray());
    }

    /// <summary>
    /// In the skills tab: "Rewind" with the day it takes you back to and the elixir it pays, and the
    /// headstart: "DaysUp"/"DaysDown" set the days, "Headstart" starts on that day with the gold of
    /// the days before, "SkipDays" plays that many days ahead.
    /// </summary>
    private static void Rewind(ShopScene s, Transform panel)
    {
        Slider slider = Build.Add<Slider>(Build.Object("HeadstartDays", panel));
        // The range 1 to 10, whole numbers only, starting at 1, is written into the Slider's own
        // fields. The text object is created already reading Days: 1.
        Build.Set(slider, "m_MinValue", 1f, "m_MaxValue", 10f, "m_WholeNumbers", true, "m_Value", 1f);
        SliderValueText days = Build.Set(Build.Add<SliderValueText>(slider.gameObject), "text", Build.Text(panel, "HeadstartDaysText", "Days: 1"),
            "valueOperator", "Days: ", "valueFormat", "F0");
        // The listener ignores the new value and passes the slider itself.
        slider.onValueChanged.AddListener(v => days.OnValueChanged(slider));
        // Unity's Slider clamps value to its range, so DaysUp at 10 or DaysDown at 1 leaves the
        // value unchanged.
        Build.Button(panel, "DaysUp", () => slider.value += 1);
        Build.Button(panel, "DaysDown", () => slider.value -= 1);
        // The headstart reads the slider, the same ResourceDirectory as the rest of the shop, and
        // the stage pool from EnemyParts.
        HeadstartManager headstart = Build.Set(Build.Add<HeadstartManager>(Build.Object("HeadstartManager", panel)),
            "stageSlider", slider, "formula", Formulas(), "stagePool", EnemyParts.Stages(), "sceneTransition", s.transition);
        Build.Button(panel, "Headstart", headstart.OnHeadstart);
        Build.Button(panel, "SkipDays", headstart.SkipStage);

        Button button = Build.Button(panel, "Rewind");
        GameObject gain = Build.Object("RewindGain", button.transform);
        GameObject locked = Build.Object("RewindLocked", button.transform);
        // The rewind manager gets the stats, spells and skills tabs, the shared formulas and the
        // headstart. RewindGain and RewindLocked are children of the button and hold the elixir
        // text and the lock-day text.
        PrestigeManager prestige = Build.Set(Build.Add<PrestigeManager>(Build.Object("RewindManager", panel)),
            "statTab", s.statsTab, "spellTab", s.spellTab, "skillTab", s.skillTab, "canvas", s.ui.gameObject,
            "prestigeAnim", RewindAnim(), "prestigeButton", button, "dayText", Build.Text(panel, "RewindDays"),
            "formula", Formulas(), "achievement", s.achievements, "skillPointsGo", gain,
            "skillPointsText", Build.Text(gain.transform, "RewindElixir"), "lockedGo", locked,
            "dayUnlockText", Build.Text(locked.transform, "RewindLockDay"), "headstartManager", headstart,
            "prestigeAudio", Build.Add<AudioSource>(Build.Object("RewindSound", panel)));
        button.onClick.AddListener(prestige.Prestige);
    }

    /// <summary>
    /// "REWIND #n" for two seconds.
    /// </summary>
    private static GameObject RewindAnim()
    {
        if (rewindAnim == null)
        {
            rewindAnim = Host.CreatePrefab("RewindAnim", true);
            Build.Text(rewindAnim.transform, "RewindTitle");
            // One event at 2 with no clip name, named AutoDestroy to match the AnimAutoDestroy
            // component added next. The prefab is created once and reused.
            Build.Add<Animator>(rewindAnim).AddEvent("AutoDestroy", null, 2f);
            Build.Add<AnimAutoDestroy>(rewindAnim);
        }
        return rewindAnim;
    }
}

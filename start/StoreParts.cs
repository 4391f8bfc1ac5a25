// The shop's store and dailies as the shop scene file and its prefabs hold them: the purchase popup,
// the resource bars, the store with its offers, in-app rubies and ads, the achievements, the daily
// quests, the attendance calendar, the daily reset and the notifications.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class StoreParts
{
    /// <summary>
    /// Indexed by the bar's position, which is also its Resource value, so the order must follow
    /// Resource: bar i shows BarText[i].
    /// </summary>
    private static readonly string[] BarText = { "Gold", "Crates", "Tickets", "Elixir", "Rubies" };
    /// <summary>
    /// The store's tab order: index 0 is the ruby tab that the purchase-fail event opens with
    /// SetTab(0). ResourceBars names bar i from entry (i + 1) % 5, so these are BarText's words
    /// rotated by one. NameOffers lowercases each entry and adds "Tab" to find the field that Store
    /// sets, so each entry must match a field name such as "rubyTab".
    /// </summary>
    private static readonly string[] TabName = { "Ruby", "Gold", "Crate", "Ticket", "Elixir" };

    // Templates, built once and again after Host.Reset destroyed them.
    private static GameObject purchaseAnim;
    /// <summary>
    /// AchievementRow is built in the same branch as this directory, so both are rebuilt together
    /// whenever this one is null.
    /// </summary>
    private static AchievementDirectory achievementDirectory;
    private static AchievementUI achievementRow;
    private static QuestDirectory questDirectory;
    private static StoreDirectory storeDirectory;

    /// <summary>
    /// What the other parts of the shop refer to: the purchase popup, the resource bars, the
    /// achievement and quest panels, and the store popup with its (yet empty) Store.
    /// </summary>
    public static void Shared(ShopScene s)
    {
        // The order matters. Achievements and Quests read s.resourceBars[RUBY], so the bars come
        // first. Quests also reads s.achievements, so Achievements must come before it.
        s.purchase = PurchasePopup(s.ui);
        s.resourceBars = ResourceBars(s.ui);
        s.achievements = Achievements(s);
        s.quests = Quests(s);

        // The Store component sits on a child of the popup, and Store() later fills it with its
        // tabs and offers.
        s.storePopup = Build.Popup(s.ui, "StorePopup");
        s.store = Build.Add<Store>(Build.Object("Store", s.storePopup.transform));
        // On every opening, the offers under the tabs are renamed by kind and place; see
        // NameOffers.
        Build.Get<UnityEvent>(s.storePopup, "onEnable").AddListener(() => NameOffers(s.store));
        Build.Button(s.ui, "OpenStore", s.storePopup.Enable);
        Build.Button(s.storePopup.transform, "CloseStore", s.storePopup.Disable);

        // Too few rubies: the store opens on its ruby tab.
        UnityEvent fail = new UnityEvent();
        // Two persistent calls in this order: show the store popup, then switch it to tab 0, the
        // ruby tab.
        fail.AddPersistentListener(s.storePopup, "Enable");
        fail.AddPersistentListener(s.store, "SetTab", 0);
        Build.Set(s.purchase, "onPurchaseFail", fail);
    }

    /// <summary>
    /// The store's tabs (ruby, gold, crate, ticket, elixir) and offers, the billing and the ad.
    /// </summary>
    public static void Store(ShopScene s)
    {
        // The directory is built once and reused; Store calls after the first get the same object.
        StoreDirectory directory = Directory();
        Transform store = s.store.transform;
        Button[] tabs = new Button[TabName.Length];
        GameObject[] panels = new GameObject[TabName.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            // Copied per pass so that each lambda keeps its own tab. Capturing i would give every
            // button the final value 5.
            int tab = i;
            tabs[i] = Build.Button(store, TabName[i] + "Tab", () => s.store.SetTab(tab));
            panels[i] = Build.Object(TabName[i] + "Offers", store, true);
        }
        // The five panels go to the tab fields by TabName's order (panels[0] is Ruby, panels[4] is
        // Elixir). NameOffers reads them back by these names. This must run after Shared, which
        // creates s.store, s.resourceBars and s.purchase.
        Build.Set(s.store, "tabList", tabs, "tabContent", panels, "directory", directory, "resourceBar", s.resourceBars,
            "rubyTab", panels[0].transform, "goldTab", panels[1].transform, "crateTab", panels[2].transform,
            "ticketTab", panels[3].transform, "elixirTab", panels[4].transform,
            "weaponTab", s.weaponTab, "weaponAnim", s.weaponReveal, "heroTab", s.heroTab, "heroAnim", s.heroReveal,
            "skillTab", s.skillTab, "purchasePopup", s.purchase, "confirmationPopup", s.confirmation);
        // The IAP handler gets the same directory as the store, so both see one set of ruby
        // products.
        Build.Set(Build.Add<StoreIAP>(Build.Object("StoreIAP", store)), "directory", directory);

        // The ad's text and button are built inside the ruby panel, and its rewards go to the ruby
        // bar. tabCanvas is a Canvas added on that panel, while popupCanvas is the store popup's
        // own.
        RubyAd ad = Build.Add<RubyAd>(Build.Object("RubyAd", store));
        Transform rubies = panels[0].transform;
        Build.Set(ad, "reBar", s.resourceBars[(int)Resource.RUBY], "rubies", 10, "purchaseAnimCount", 5,
            "descText", Build.Text(rubies, "AdsLeft"), "adButton", Build.Button(rubies, "WatchAd", ad.PlayAd),
            "popupCanvas", s.storePopup.GetComponent<Canvas>(), "tabCanvas", Build.Add<Canvas>(panels[0]));
    }

    /// <summary>
    /// The daily reset, the attendance calendar, the notifications and the menu buttons that unlock
    /// by day (achievements, quests, attendance).
    /// </summary>
    public static void Dailies(ShopScene s)
    {
        // Built first because the attendance button, DailiesManager and NotificationScheduler all
        // take this manager.
        AttendanceRewardManager attendance = Attendance(s);
        // Days 2, 3 and 4 unlock achievements, attendance and quests. Only the achievement and
        // quest owners get a claim bubble, so only they receive a "notif" field.
        UnlockableButton[] buttons =
        {
            MenuButton<AchievementButton>(s.ui, "Achievements", 2, s.achievements, "achievement", true),
            MenuButton<AttendanceButton>(s.ui, "Attendance", 3, attendance, "attendance", false),
            MenuButton<QuestButton>(s.ui, "Quests", 4, s.quests, "quest", true),
        };
        // The buttons are written into the list in the array's order, together with the scene's
        // unlock queue.
        s.unlockableButtons = Build.Set(Build.Add<UnlockableButtonList>(Build.Object("UnlockableButtons", s.ui)),
            "buttons", buttons, "unlockAnim", s.unlockQueue);

        // The RubyAd is looked up under s.store. Unless Store has run first,
        // GetComponentInChildren finds none and the manager gets null.
        s.dailies = Build.Set(Build.Add<DailiesManager>(Build.Object("DailiesManager", s.ui)),
            "dailyRewards", attendance, "dailyQuests", s.quests, "freeSummon", s.heroSummon,
            "rubyAd", s.store.GetComponentInChildren<RubyAd>());
        // Uses the same attendance manager and quest list as DailiesManager, so both act on one
        // set of objects.
        s.notifications = Build.Set(Build.Add<NotificationScheduler>(Build.Object("NotificationScheduler", s.ui)),
            "attendance", attendance, "quest", s.quests, "heroTab", s.heroTab);
    }

    /// <summary>
    /// The header is a Build.Text label, while the description and cost are plain UI Text
    /// components, each on its own child.
    /// </summary>
    private static PurchasePopup PurchasePopup(Transform ui)
    {
        CanvasEvents events = Build.Popup(ui, "PurchasePopup");
        PurchasePopup popup = Build.Add<PurchasePopup>(events.gameObject);
        Build.Set(popup, "canvasEvent", events,
            "headerText", Build.Text(events.transform, "PurchaseHeader"),
            "descText", Build.Add<Text>(Build.Object("PurchaseText", events.transform)),
            "costText", Build.Add<Text>(Build.Object("PurchaseCost", events.transform)));
        // Buy calls the popup's OnPurchase. Cancel only closes the popup through its CanvasEvents.
        Build.Button(events.transform, "Buy", popup.OnPurchase);
        Build.Button(events.transform, "Cancel", events.Disable);
        return popup;
    }

    /// <summary>
    /// One bar per Resource, in its order; bought or claimed resources fly to their bar.
    /// </summary>
    private static ResourceBar[] ResourceBars(Transform ui)
    {
        // One flying-resource template is shared by every bar, and it is created again only after
        // it was destroyed.
        if (purchaseAnim == null)
        {
            purchaseAnim = Host.CreatePrefab("PurchaseAnim", true);
            Build.Add<Image>(purchaseAnim);
            Build.Add<PurchaseAnimScript>(purchaseAnim);
        }
        // One canvas per call holds the flights of all five bars.
        Canvas anims = Build.Canvas(ui, "PurchaseAnims", true);
        ResourceBar[] bars = new ResourceBar[BarText.Length];
        for (int i = 0; i < bars.Length; i++)
        {
            // Bar i serves Resource i, so s.resourceBars[(int)Resource.RUBY] is the ruby bar that
            // other parts pass on.
            Resource resource = (Resource)i;
            // Example: i = 4 gives (4 + 1) % 5 = 0, so the object is named "RubyBar" while its
            // text child is "Rubies". i = 0 gives "GoldBar".
            GameObject go = Build.Object(TabName[(i + 1) % bars.Length] + "Bar", ui);
            bars[i] = Build.Fill(Build.Set(Build.Add<ResourceBar>(go), "currentResource", resource,
                "text", Build.Text(go.transform, BarText[i]), "animCanvas", anims, "purchaseAnimPrefab", purchaseAnim,
                "animEndPoint", go.transform));
        }
        return bars;
    }

    /// <summary>
    /// A popup with its close button. The out parameter hands back the transform that the panel's
    /// content is built under.
    /// </summary>
    private static CanvasEvents Panel(Transform ui, string name, out Transform panel)
    {
        CanvasEvents events = Build.Popup(ui, name + "Panel");
        panel = events.transform;
        Build.Button(panel, "Close" + name, events.Disable);
        return events;
    }

    /// <summary>
    /// A menu button unlocked on day, opening the panel of owner (set in the button's field); with
    /// bubble, a mark on it tells of rewards to claim.
    /// </summary>
    private static T MenuButton<T>(Transform ui, string name, int day, Component owner, string field, bool bubble) where T : UnlockableButton
    {
        // The owner must sit on the popup's own object; all three owners are added on their
        // panel's object. The button opens that popup through the popup's CanvasEvents.Enable.
        Button button = Build.Button(ui, name, owner.GetComponent<CanvasEvents>().Enable);
        // field names the button's slot for its owner ("achievement", "attendance" or "quest"),
        // and dayUnlock holds the day it unlocks on.
        T unlock = Build.Set(Build.Add<T>(button.gameObject), "dayUnlock", day, field, owner);
        if (bubble)
        {
            // The bubble is a "!" text on the button. The owner's notif field is given the bubble
            // component so that it can show or hide the mark.
            Build.Set(owner, "notif", Build.Set(Build.Add<NotificationBubble>(button.gameObject),
                "bubbleGo", Build.Text(button.transform, name + "Claimable", "!").gameObject));
        }
        return unlock;
    }

    // Achievements

    private static readonly string[] AchievementName =
    {
        "Monster Hunter", "Boss Breaker", "Survivor", "Trainer", "Armourer", "Recruiter", "Dutiful",
        "Treasurer", "Alchemist", "Time Walker", "Trigger Happy", "Sharpshooter", "Marksman", "Spellcaster",
    };

    /// <summary>
    /// The name, requirement and count tables are read by ACHIEVEMENT value and hold 14 entries
    /// each. An ACHIEVEMENT.NUM_ID above 14 would throw IndexOutOfRangeException in Achievements.
    /// </summary>
    private static readonly string[] AchievementRequirement =
    {
        "Defeat monsters", "Defeat bosses", "Reach campaign days", "Upgrade stats", "Discover weapons",
        "Discover heroes", "Complete daily quests", "Collect gold", "Collect elixir", "Rewind time",
        "Fire shots", "Land critical shots", "Land shots", "Cast spells",
    };

    /// <summary>
    /// Counts for levels 1 to 5, by ACHIEVEMENT.
    /// </summary>
    private static readonly int[][] AchievementCount =
    {
        new[] { 50, 250, 1000, 5000, 20000 },
        new[] { 1, 3, 10, 25, 50 },
        new[] { 5, 10, 25, 50, 100 },
        new[] { 10, 50, 200, 500, 1000 },
        new[] { 1, 3, 6, 10, 15 },
        new[] { 1, 3, 6, 10, 15 },
        new[] { 1, 5, 20, 50, 100 },
        new[] { 1000, 10000, 100000, 1000000, 10000000 },
        new[] { 10, 50, 200, 1000, 5000 },
        new[] { 1, 3, 5, 10, 20 },
        new[] { 500, 2500, 10000, 50000, 200000 },
        new[] { 50, 250, 1000, 5000, 20000 },
        new[] { 250, 1000, 5000, 25000, 100000 },
        new[] { 10, 50, 200, 1000, 5000 },
    };

    /// <summary>
    /// Requires the resource bars to exist: claimed rubies go to the ruby bar.
    /// </summary>
    private static AchievementList Achievements(ShopScene s)
    {
        if (achievementDirectory == null)
        {
            achievementDirectory = Build.Add<AchievementDirectory>(Host.CreatePrefab("AchievementDirectory"));
            // One content entry per ACHIEVEMENT value, for each id below NUM_ID, in that order.
            AchievementContent[] node = new AchievementContent[(int)ACHIEVEMENT.NUM_ID];
            for (int i = 0; i < node.Length; i++)
            {
                node[i] = new AchievementContent
                {
                    id = (ACHIEVEMENT)i, icon = new Sprite(), name = AchievementName[i],
                    requirement = AchievementRequirement[i], count = AchievementCount[i],
                };
            }
            // The five rewards match the five levels in each count row.
            Build.Set(achievementDirectory, "node", node, "reward", new[] { 10, 20, 30, 50, 100 });
            achievementRow = AchievementRow();
        }
        // Unlike Quests, this keeps the CanvasEvents so it can hook the panel's opening.
        CanvasEvents events = Panel(s.ui, "Achievements", out Transform panel);
        AchievementList list = Build.Add<AchievementList>(panel.gameObject);
        RectTransform content = (RectTransform)Build.Object("AchievementContent", panel).transform;
        Build.Set(list, "directory", achievementDirectory, "prefab", achievementRow, "rectContent", content,
            "advance", 120, "reBar", s.resourceBars[(int)Resource.RUBY]);
        // On each opening the list runs OnUpdate, and the rows found under content then have their
        // claim buttons renamed by place.
        UnityEvent onEnable = Build.Get<UnityEvent>(events, "onEnable");
        onEnable.AddPersistentListener(list, "OnUpdate");
        onEnable.AddListener(() => NameRows(content));
        return list;
    }

    private static AchievementUI AchievementRow()
    {
        // The claimed mark starts hidden in the template, so every copy starts with it hidden as
        // well.
        GameObject row = Host.CreatePrefab("Achievement", true);
        Transform t = row.transform;
        GameObject claimed = Build.Text(t, "AchievementClaimed", "CLAIMED").gameObject;
        claimed.SetActive(false);
        TextMeshProUGUI title = Build.Text(t, "AchievementTitle");
        Image icon = Build.Add<Image>(Build.Object("AchievementIcon", t));
        TextMeshProUGUI req = Build.Text(t, "AchievementRequirement");
        TextMeshProUGUI progress = Build.Text(t, "AchievementProgress");
        TextMeshProUGUI reward = Build.Text(t, "AchievementReward");
        Slider bar = Build.Add<Slider>(Build.Object("AchievementBar", t));
        AchievementUI ui = Build.Add<AchievementUI>(row);
        // The claim button calls OnClaim on the row's own AchievementUI, bound by method name.
        Button claim = Build.Button(t, "ClaimAchievement", ui, "OnClaim");
        return Build.Set(ui, "achievementTitle", title, "achievementIcon", icon, "achievementReqText", req,
            "achievementProgText", progress, "rewardText", reward, "achievementProg", bar, "claimedGo", claimed,
            "claimButton", claim);
    }

    /// <summary>
    /// Copies of one row share their names: the host numbers each row's claim button by its place
    /// (the ACHIEVEMENT order), so the device can tap it.
    /// </summary>
    private static void NameRows(Transform content)
    {
        // Example: the third child's claim button becomes "ClaimAchievement2", because numbering
        // follows the children's order under content.
        for (int i = 0; i < content.childCount; i++)
        {
            AchievementUI row = content.GetChild(i).GetComponent<AchievementUI>();
            Build.Get<Button>(row, "claimButton").gameObject.name = "ClaimAchievement" + i;
        }
    }

    // Daily quests

    private static readonly string[] QuestTitle =
    {
        "Monster Hunt", "Boss Hunt", "Day by Day", "Spellwork", "On Target", "Critical Eye", "Big Spender", "Training",
    };

    /// <summary>
    /// Each before and after pair wraps a quest's count, which is why the words carry a trailing or
    /// a leading space. All three text tables are read by QUEST value.
    /// </summary>
    private static readonly string[] QuestBefore =
    {
        "Defeat ", "Defeat ", "Clear ", "Cast ", "Land ", "Land ", "Spend ", "Upgrade stats ",
    };

    private static readonly string[] QuestAfter =
    {
        " monsters", " boss", " campaign days", " spells", " shots", " critical shots", " gold", " times",
    };

    /// <summary>
    /// A quest's count by the best day reached: constant + (linear x day) ^ exponential.
    /// </summary>
    private static readonly float[][] QuestCount =
    {
        new[] { 20f, 5f, 1f }, new[] { 1f, 0f, 1f }, new[] { 2f, 0f, 1f }, new[] { 5f, 0.5f, 1f },
        new[] { 50f, 10f, 1f }, new[] { 5f, 1f, 1f }, new[] { 100f, 50f, 1f }, new[] { 3f, 0f, 1f },
    };

    /// <summary>
    /// Must run after Achievements, because the list takes s.achievements. Example of a count:
    /// Monster Hunt's {20, 5, 1} at day 4 gives 20 + (5 × 4)^1 = 40.
    /// </summary>
    private static QuestList Quests(ShopScene s)
    {
        if (questDirectory == null)
        {
            questDirectory = Build.Add<QuestDirectory>(Host.CreatePrefab("QuestDirectory"));
            // QUEST.NULL serves as the number of quest kinds. The tables hold 8 entries, so a
            // value above 8 would throw IndexOutOfRangeException.
            QuestContent[] node = new QuestContent[(int)QUEST.NULL];
            for (int i = 0; i < node.Length; i++)
            {
                node[i] = new QuestContent
                {
                    id = (QUEST)i, icon = new Sprite(), title = QuestTitle[i], reqBef = QuestBefore[i], reqAft = QuestAfter[i],
                    count = new SimpleEquation { constant = QuestCount[i][0], linear = QuestCount[i][1], exponential = QuestCount[i][2] },
                };
            }
            Build.Set(questDirectory, "node", node);
        }
        // The returned CanvasEvents is not needed here; MenuButton finds it on the panel with
        // GetComponent.
        Panel(s.ui, "Quests", out Transform panel);
        QuestList list = Build.Add<QuestList>(panel.gameObject);
        // There is one fixed row per quest slot, and each child's name carries its slot number, so
        // unlike the achievement rows these need no renaming.
        QuestUI[] rows = new QuestUI[QuestData.MAX_QUESTS];
        for (int i = 0; i < rows.Length; i++)
        {
            // Copied per pass so that each claim lambda passes its own slot to OnClaim, not the
            // final value of i.
            int slot = i;
            Transform row = Build.Object("Quest" + i, panel).transform;
            rows[i] = Build.Set(Build.Add<QuestUI>(row.gameObject),
                "questIcon", Build.Add<Image>(Build.Object("QuestIcon" + i, row)),
                "questTitle", Build.Text(row, "QuestTitle" + i), "questReqText", Build.Text(row, "QuestRequirement" + i),
                "questProgText", Build.Text(row, "QuestProgress" + i), "rewardText", Build.Text(row, "QuestReward" + i),
                "questProg", Build.Add<Slider>(Build.Object("QuestBar" + i, row)),
                "claimedGo", Build.Text(row, "QuestClaimed" + i, "CLAIMED").gameObject,
                "claimButton", Build.Button(row, "ClaimQuest" + i, () => list.OnClaim(slot)));
        }
        return Build.Set(list, "directory", questDirectory, "questUI", rows, "reward", 10,
            "reBar", s.resourceBars[(int)Resource.RUBY], "achievement", s.achievements);
    }

    // Attendance

    /// <summary>
    /// The calendar: resource and count a day; a count of 0 is scaled by the day reached.
    /// </summary>
    private static readonly Resource[] AttendanceResource =
    {
        Resource.GOLD, Resource.CRATE, Resource.RUBY, Resource.TICKET, Resource.GOLD, Resource.ELIXIR, Resource.RUBY,
    };

    /// <summary>
    /// Read in parallel with AttendanceResource, one entry per day for seven days. Day 5's count of
    /// 0 selects the scaled reward.
    /// </summary>
    private static readonly int[] AttendanceCount = { 100, 1, 20, 1, 0, 5, 50 };

    /// <summary>
    /// Indexed by Resource value, like BarText, so this must keep Resource's order.
    /// </summary>
    private static readonly string[] RewardText = { "Gold", "Crate", "Ticket", "Elixir", "Rubies" };

    private static AttendanceRewardManager Attendance(ShopScene s)
    {
        Panel(s.ui, "Attendance", out Transform panel);
        // The length comes from AttendanceCount, so AttendanceResource must be at least as long.
        AttendanceResourceReward[] slots = new AttendanceResourceReward[AttendanceCount.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            string day = "Day" + (i + 1);
            Transform t = Build.Object(day, panel).transform;
            int count = AttendanceCount[i];
            string what = RewardText[(int)AttendanceResource[i]];
            // Example: day 1 gets the fixed text "100 Gold". Day 5 (GOLD, 0) gets the text "Gold"
            // plus an empty count text that the scaled component fills in. At day 3 reached, that
            // would be 200 + (100 × 3)^1 = 500.
            if (count > 0)
            {
                Build.Text(t, day + "Reward", count + " " + what);
                slots[i] = Build.Add<AttendanceResourceReward>(t.gameObject);
            }
            else
            {
                Build.Text(t, day + "Resource", what);
                slots[i] = Build.Set(Build.Add<AttendanceScaledResourceReward>(t.gameObject),
                    "countText", Build.Text(t, day + "Reward"),
                    "formula", new SimpleEquation { constant = 200, linear = 100, exponential = 1 });
            }
            // Set for both kinds. The scaled slot keeps count 0, and its amount comes from the
            // formula instead.
            Build.Set(slots[i], "resource", AttendanceResource[i], "count", count,
                "claimedGo", Build.Text(t, day + "Claimed", "CLAIMED").gameObject,
                "todayGo", Build.Text(t, day + "Today", "TODAY").gameObject);
        }
        AttendanceRewardManager manager = Build.Add<AttendanceRewardManager>(panel.gameObject);
        // The claim button is bound to this manager's OnClaim. The whole bar array is passed, so
        // each day's reward can fly to the bar of its own resource.
        return Build.Set(manager, "rewards", slots, "claimButton", Build.Button(panel, "ClaimAttendance", manager.OnClaim),
            "resourceBar", s.resourceBars, "purchaseAnimCount", 5);
    }

    // The store's offers

    private static StoreDirectory Directory()
    {
        // Returns the cached directory until Host.Reset destroys it; after that the whole tree is
        // rebuilt.
        if (storeDirectory != null)
        {
            return storeDirectory;
        }
        storeDirectory = Build.Add<StoreDirectory>(Host.CreatePrefab("StoreDirectory"));
        // Offer rows are templates. The extra argument gives the ruby row a "RubyOfferCurrency"
        // text and the weapon and hero rows a "…Rarity" text.
        storeDirectory.rubyPurchaseUI = Offer<RubyIAP>("RubyOffer", "currencyText");
        storeDirectory.goldPurchaseUI = Offer<ResourceStorePurchase>("GoldOffer");
        storeDirectory.cratePurchaseUI = Offer<ResourceStorePurchase>("CrateOffer");
        storeDirectory.ticketPurchaseUI = Offer<ResourceStorePurchase>("TicketOffer");
        storeDirectory.elixirPurchaseUI = Offer<ResourceStorePurchase>("ElixirOffer");
        storeDirectory.weaponPurchaseUI = Offer<WeaponPurchase>("WeaponOffer", "rarityText");
        storeDirectory.heroPurchaseUI = Offer<HeroPurchase>("HeroOffer", "rarityText");
        // The pools are set on the template rows themselves, so every copy of these rows carries
        // them.
        Build.Set(storeDirectory.weaponPurchaseUI.GetComponent<WeaponPurchase>(), "weaponPool", WeaponParts.Pool());
        Build.Set(storeDirectory.heroPurchaseUI.GetComponent<HeroPurchase>(), "heroPool", HeroParts.Pool());

        // Each productID is the key that StoreIAP bills against. Cost here is a float price,
        // unlike the whole-number costs of the resource offers.
        storeDirectory.rubyPurchase = new[]
        {
            new RubyPurchaseContent { productID = "rubies_100", cost = 0.99f, resource = 100, purchaseAnimCount = 10, icon = new Sprite(), desc = "A pouch of rubies" },
            new RubyPurchaseContent { productID = "rubies_600", cost = 4.99f, resource = 600, purchaseAnimCount = 20, icon = new Sprite(), desc = "A chest of rubies" },
        };
        // Example: Scaled(10, 100, 50, 10, …) costs 10, gives 100 + 50 × x of gold for the
        // equation's input x, and plays 10 flights.
        storeDirectory.goldPurchase = new[]
        {
            Scaled(10, 100, 50, 10, "A sack of gold"),
            Scaled(50, 600, 300, 20, "A cart of gold"),
        };
        storeDirectory.elixirPurchase = new[] { Scaled(25, 5, 1, 5, "A flask of elixir") };
        storeDirectory.cratePurchase = new[]
        {
            new ResourcePurchaseContent { cost = 20, resource = 1, purchaseAnimCount = 1, icon = new Sprite(), desc = "A weapon crate" },
            new ResourcePurchaseContent { cost = 90, resource = 5, purchaseAnimCount = 5, icon = new Sprite(), desc = "A stack of weapon crates" },
        };
        storeDirectory.ticketPurchase = new[]
        {
            new ResourcePurchaseContent { cost = 15, resource = 1, purchaseAnimCount = 1, icon = new Sprite(), desc = "A hero ticket" },
            new ResourcePurchaseContent { cost = 135, resource = 10, purchaseAnimCount = 10, icon = new Sprite(), desc = "A book of hero tickets" },
        };
        storeDirectory.weaponPurchase = new[]
        {
            new RarityPurchaseContent { cost = 40, rarity = RARITY.Rare },
            new RarityPurchaseContent { cost = 120, rarity = RARITY.Epic },
        };
        storeDirectory.heroPurchase = new[]
        {
            new RarityPurchaseContent { cost = 40, rarity = RARITY.Rare },
            new RarityPurchaseContent { cost = 120, rarity = RARITY.Epic },
        };
        return storeDirectory;
    }

    /// <summary>
    /// The exponent is fixed at 1, so the amount grows linearly with the equation's input.
    /// </summary>
    private static ScaledResourcePurchaseContent Scaled(int cost, float constant, float linear, int anims, string desc)
    {
        return new ScaledResourcePurchaseContent
        {
            cost = cost, purchaseAnimCount = anims, icon = new Sprite(), desc = desc,
            scaledResource = new SimpleEquation { constant = constant, linear = linear, exponential = 1 },
        };
    }

    /// <summary>
    /// An offer row: a button running its purchase, with its icon and texts, and the text named by
    /// extra (the currency or the rarity).
    /// </summary>
    private static GameObject Offer<T>(string name, string extra = null) where T : StorePurchase
    {
        GameObject row = Host.CreatePrefab(name, true);
        Transform t = row.transform;
        // Pairs of field name and value. The list grows as the type needs, then goes to Build.Set
        // in a single call.
        List<object> fields = new List<object>
        {
            "iconImage", Build.Add<Image>(Build.Object(name + "Icon", t)), "costText", Build.Text(t, name + "Cost"),
        };
        // Only ResourceStorePurchase and types derived from it get the description and value
        // texts. Other purchase types get just the icon, the cost and the extra text.
        if (typeof(ResourceStorePurchase).IsAssignableFrom(typeof(T)))
        {
            fields.AddRange(new object[] { "descText", Build.Text(t, name + "Text"), "valueText", Build.Text(t, name + "Value") });
        }
        if (extra != null)
        {
            // Any extra other than "rarityText" gives its child the "Currency" suffix.
            fields.AddRange(new object[] { extra, Build.Text(t, name + (extra == "rarityText" ? "Rarity" : "Currency")) });
        }
        Build.Add<Image>(row);
        Button button = Build.Add<Button>(row);
        T purchase = Build.Set(Build.Add<T>(row), fields.ToArray());
        // A click calls the component's Purchase, bound by method name on the row's own T.
        button.onClick.AddPersistentListener(purchase, "Purchase");
        return row;
    }

    /// <summary>
    /// Copies of one offer share their names: the host numbers the offers of each kind in their tab,
    /// e.g. BuyGold0, BuyWeapon1, BuyRubies0, so the device can tap them.
    /// </summary>
    private static void NameOffers(Store store)
    {
        // For each tab, the panel comes from the store field named after it, for example "Ruby"
        // gives "rubyTab". The counters start again in every tab.
        for (int tab = 0; tab < TabName.Length; tab++)
        {
            Transform panel = Build.Get<Transform>(store, TabName[tab].ToLowerInvariant() + "Tab");
            Dictionary<string, int> count = new Dictionary<string, int>();
            for (int i = 0; i < panel.childCount; i++)
            {
                StorePurchase offer = panel.GetChild(i).GetComponent<StorePurchase>();
                // Children without a StorePurchase are skipped and do not advance any count.
                if (offer != null)
                {
                    // Example: in the crate tab, offers are named BuyCrate0, BuyCrate1. A
                    // WeaponPurchase would take the "Weapon" kind and count from BuyWeapon0, apart
                    // from the crate offers.
                    string kind = offer is RubyIAP ? "Rubies" : offer is WeaponPurchase ? "Weapon" : offer is HeroPurchase ? "Hero" : TabName[tab];
                    // For a kind not seen yet in this tab, TryGetValue leaves n at 0.
                    count.TryGetValue(kind, out int n);
                    offer.gameObject.name = "Buy" + kind + n;
                    count[kind] = n + 1;
                }
            }
        }
    }
}

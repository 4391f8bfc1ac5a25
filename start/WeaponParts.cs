// The weapons: their directory and pool (templates: each weapon's shooter with its projectile), and
// the shop's weapon tab with its reveal.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class WeaponParts
{
    /// <summary>
    /// Cached together and rebuilt together by Directory(), so the pool always holds the same
    /// WeaponContent objects that the directory lists.
    /// </summary>
    private static WeaponDirectory directory;
    private static WeaponPool pool;

    /// <summary>
    /// Weapons in id order, two of each rarity; weapon 0 is the new player's.
    /// </summary>
    public static WeaponDirectory Directory()
    {
        // The cache is reused only while weapon 0 still has its shooter prefab; once that
        // reference compares equal to null, both the directory and the pool are built again from
        // scratch.
        if (directory != null && directory.Get(0).shooterPrefab != null)
        {
            return directory;
        }
        // A weapon's list index equals its id, and the pools below take their entries by index, so
        // node[4] and node[5] must stay the two Epic weapons.
        List<WeaponContent> node = new List<WeaponContent>
        {
            Weapon(0, "Pistol", RARITY.Common, Shooter<Shooter>("Pistol", PlayerAnim.AnimType.Gun, Bullet<Projectile>("Bullet")),
                Stat("damage", "Damage", 0, 1), Stat("firerate", "Firerate", 0, 0.1f)),
            Weapon(1, "Slingshot", RARITY.Common, Shooter<SingleShooter>("Slingshot", PlayerAnim.AnimType.Bow, Bullet<Projectile>("Pebble")),
                Stat("damage", "Damage", 1, 1), Stat("knockback", "Knockback", 0.5f, 0.1f)),
            Weapon(2, "Longbow", RARITY.Rare, Shooter<Shooter>("Longbow", PlayerAnim.AnimType.Bow, Bullet<Projectile>("Arrow", "piercing", 0.5f)),
                Stat("damage", "Damage", 3, 1), Stat("crit", "Crit Chance", 5, 1, "%")),
            Weapon(3, "Scattergun", RARITY.Rare, Shooter<Shooter>("Scattergun", PlayerAnim.AnimType.Gun, Bullet<Projectile>("Pellet")),
                Stat("damage", "Damage", 2, 1), Stat("projectile", "Projectile", 1, 0)),
            Weapon(4, "Ember Staff", RARITY.Epic, Shooter<Shooter>("EmberStaff", PlayerAnim.AnimType.Staff, Bullet<HomingProjectile>("Ember")),
                Stat("damage", "Damage", 5, 2), Stat("firerate", "Firerate", 0.2f, 0.1f), Stat("crit_damage", "Crit Damage", 20, 5, "%")),
            Weapon(5, "Frost Wand", RARITY.Epic, Shooter<Shooter>("FrostWand", PlayerAnim.AnimType.Staff, Bullet<Projectile>("Icicle", "piercing", 0.7f)),
                Stat("damage", "Damage", 4, 2), Stat("firerate", "Firerate", 0.4f, 0.1f), Stat("mana", "Mana", 10, 5)),
            Weapon(6, "Thunder Cannon", RARITY.Legendary, Shooter<Shooter>("ThunderCannon", PlayerAnim.AnimType.Launcher, Bullet<Projectile>("Shell", "shotSpeed", 10f)),
                Stat("damage", "Damage", 12, 3), Stat("knockback", "Knockback", 1, 0.2f), Stat("health", "Health", 20, 10)),
            Weapon(7, "Star Bow", RARITY.Legendary, Shooter<Shooter>("StarBow", PlayerAnim.AnimType.Bow, Bullet<Projectile>("StarArrow", "piercing", 0.8f)),
                Stat("damage", "Damage", 8, 2), Stat("firerate", "Firerate", 0.5f, 0.1f), Stat("projectile", "Projectile", 2, 0)),
        };
        directory = new WeaponDirectory();
        // The arguments after the target pair a field name with its value, so this sets
        // expansionCost to 25, the five-entry weaponPrice array and the node list.
        Build.Set(directory, "expansionCost", 25, "weaponPrice", new[] { 50, 150, 500, 1500, 0 }, "node", node);
        // The pool is filled only here, which is why Pool() goes through Directory() first.
        pool = new WeaponPool();
        Build.Set(pool, "commonPool", new List<WeaponContent> { node[0], node[1] }, "rarePool", new List<WeaponContent> { node[2], node[3] },
            "epicPool", new List<WeaponContent> { node[4], node[5] }, "legendaryPool", new List<WeaponContent> { node[6], node[7] });
        return directory;
    }

    public static WeaponPool Pool()
    {
        // Without this call the first Pool() call would return null, and after a rebuild it would
        // return a pool holding stale entries.
        Directory();
        return pool;
    }

    /// <summary>
    /// Both name and weaponName take the display name, and each weapon gets a new blank Sprite as
    /// its icon.
    /// </summary>
    private static WeaponContent Weapon(int id, string name, RARITY rarity, GameObject shooter, params WeaponAttribute[] stats)
    {
        WeaponContent content = new WeaponContent();
        content.name = name;
        content.id = id;
        content.weaponName = name;
        content.icon = new Sprite();
        content.rarity = rarity;
        content.shooterPrefab = shooter;
        // The params array is copied into a new list, so the caller's array is not kept.
        content.statList = new List<WeaponAttribute>(stats);
        return content;
    }

    /// <summary>
    /// A stat worth baseValue + increment per level.
    /// </summary>
    private static WeaponAttribute Stat(string code, string name, float baseValue, float increment, string unit = "")
    {
        WeaponAttribute stat = new WeaponAttribute { statName = name, statCodeName = code };
        // The format "0.##" shows at most two decimals, so 0.1 reads "0.1" and 5 reads "5". The
        // "+" operator and the unit go with the value, as with "%" on Crit Chance.
        stat.statValue = new WeaponAttributeValue
        {
            baseValue = baseValue, valueIncrement = increment, valueFormat = "0.##", valueOperator = "+", valueUnit = unit
        };
        return stat;
    }

    /// <summary>
    /// The weapon the player holds in battle: its controller on the root with a shooter of kind T.
    /// The player's shots count for accuracy.
    /// </summary>
    private static GameObject Shooter<T>(string name, PlayerAnim.AnimType type, GameObject projectile) where T : Shooter
    {
        // GetComponent<Projectile>() finds the T component that Bullet added, because T derives
        // from Projectile. The flag is set on the projectile prefab before the shooter refers to
        // it.
        Build.Set(projectile.GetComponent<Projectile>(), "trackProjectileAcc", true);
        GameObject go = Host.CreatePrefab(name);
        // The shooter of kind T and the PlayerController share the root object. The controller is
        // given that shooter and the animation type, so firing and the player's pose come from one
        // prefab.
        T shooter = Build.Set(Build.Add<T>(go), "projectilePrefab", projectile);
        Build.Set(Build.Add<PlayerController>(go), "shooter", shooter, "animType", type);
        return go;
    }

    /// <summary>
    /// A projectile of kind T: a body and a trigger circle; fields are set by name.
    /// </summary>
    internal static GameObject Bullet<T>(string name, params object[] fields) where T : Projectile
    {
        GameObject go = Host.CreatePrefab(name);
        Rigidbody2D body = Build.Add<Rigidbody2D>(go);
        // The collider radius is fixed at 0.2 for every projectile.
        Build.Add<CircleCollider2D>(go).radius = 0.2f;
        // The rigid field gets the body first, and then the extra name/value pairs are applied.
        // For example, Arrow gets piercing 0.5 and Shell gets shotSpeed 10.
        Build.Set(Build.Set(Build.Add<T>(go), "rigid", body), fields);
        return go;
    }

    /// <summary>
    /// The weapon tab: the rows of owned weapons, the crate, equip, sell, slot and sort buttons, and
    /// the reveal.
    /// </summary>
    public static void Tab(ShopScene s)
    {
        WeaponTab tab = s.Tab<WeaponTab>("WeaponTab", Shop.Tab.WEAPON, 3, 0f);
        Transform t = tab.transform;
        s.weaponTab = tab;

        WeaponUIList list = Build.Child<WeaponUIList>(tab, "WeaponList");
        GameObject rows = Build.Object("WeaponRows", list.transform);
        // The rows start at (-500, 330), just below the sort buttons, which sit at y 450.
        rows.transform.localPosition = new Vector3(-500, 330, 0);
        // Row() runs once here, and the object it returns is the template for every weapon row.
        Build.Set(list, "listParent", rows.transform, "WeaponUIPrefab", Row());

        // The action buttons form one column at x 500, at y 300, 150, 50 and -50.
        Place(Build.Button(t, "OpenCrate", tab.OpenCrate), 500, 300);
        Button equip = Place(Build.Button(t, "EquipWeapon", tab.EquipWeapon), 500, 150);
        Button sell = Place(Build.Button(t, "SellWeapon", tab.SellWeapon), 500, 50);
        Button expand = Place(Build.Button(t, "BuyWeaponSlots", tab.PurchaseSlots), 500, -50);
        TextMeshProUGUI slots = Build.Text(t, "WeaponSlots");
        // Each button's x is -500 + 150 × index, so the indexes 0, 1, 3 and 4 give -500, -350, -50
        // and 100. Slot 2 is null and its place stays empty, which keeps each array slot matched
        // to its button's position.
        SortButton[] sort =
        {
            Sort(t, "SortWeaponsByName", tab.SortByAlphabeticalOrder, 0), Sort(t, "SortWeaponsByRarity", tab.SortByRarity, 1), null,
            Sort(t, "SortWeaponsByDPS", tab.SortByDPS, 3), Sort(t, "SortWeaponsByDate", tab.SortByRecency, 4),
        };

        // Reveal also stores the popup on the scene as s.weaponReveal. Pool() makes sure the
        // directory has been built before the tab gets the pool.
        Build.Set(tab, "weaponList", list, "pool", Pool(), "revealAnim", Reveal(s, tab), "purchasePopup", s.purchase,
            "confirmationPopup", s.confirmation, "storePopup", s.storePopup, "store", s.store, "sortButton", sort,
            "equipButton", equip, "sellButton", sell, "expandButton", expand, "slotText", slots);
    }

    /// <summary>
    /// The same component is returned, so it can be placed and used in one expression.
    /// </summary>
    internal static T Place<T>(T c, float x, float y) where T : Component
    {
        c.transform.localPosition = new Vector3(x, y, 0);
        return c;
    }

    /// <summary>
    /// A sort button: its arrow is a legacy text child.
    /// </summary>
    internal static SortButton Sort(Transform parent, string name, UnityAction onClick, int index)
    {
        Button button = Place(Build.Button(parent, name, onClick), -500 + index * 150, 450);
        // The arrow is a legacy UI Text on a child named after the button plus "Arrow", and that
        // child is the button's indicator.
        return Build.Set(Build.Add<SortButton>(button.gameObject), "indicator", Build.Add<Text>(Build.Object(name + "Arrow", button.transform)));
    }

    /// <summary>
    /// One weapon row (WeaponUI and its Button on the root), named after the weapon it shows.
    /// </summary>
    private static GameObject Row()
    {
        GameObject row = Host.CreatePrefab("WeaponRow", true);
        Image image = Build.Add<Image>(row);
        Build.Add<Button>(row);
        WeaponUI ui = Build.Fill(Build.Set(Build.Add<WeaponUI>(row), "image", image));
        // RowName watches whatever object the WeaponUI's weaponName field holds once Fill has run.
        Build.Set(Build.Add<RowName>(row), "shown", Build.Get(ui, "weaponName"));
        return row;
    }

    /// <summary>
    /// The reveal popup: tapping CloseWeaponReveal ends it and adds the new row.
    /// </summary>
    private static WeaponRevealAnim Reveal(ShopScene s, WeaponTab tab)
    {
        CanvasEvents popup = Build.Popup(s.ui, "WeaponReveal");
        WeaponRevealAnim anim = Build.Add<WeaponRevealAnim>(popup.gameObject);
        Transform t = popup.transform;
        GameObject icon = Build.Object("RevealedWeaponIcon", t);
        Animator explosion = Build.Add<Animator>(Build.Object("WeaponExplosion", t));
        // The explosion object starts out inactive.
        explosion.gameObject.SetActive(false);
        GameObject texts = Build.Object("WeaponRevealTexts", t);
        Build.Add<CanvasGroup>(texts);
        // The close button calls anim.OnClose. The texts fade over 0.3 seconds, and onEnable is
        // false for the fade.
        Build.Set(anim, "tab", tab, "closeButton", Build.Button(t, "CloseWeaponReveal", anim.OnClose),
            "textLerp", Build.Set(Build.Add<FadeScript>(texts), "onEnable", false, "time", 0.3f),
            "explosionAnim", explosion, "iconGo", icon, "iconImage", Build.Add<Image>(icon),
            "headerText", Build.Text(texts.transform, "WeaponRevealHeader"),
            "weaponNameText", Build.Text(texts.transform, "RevealedWeapon"),
            "weaponStatsText", Build.Text(texts.transform, "RevealedWeaponStats"));
        Build.Fill(anim);
        // The listeners run in the order they were added, so the popup is enabled before
        // OnWeaponRevealAnimBegin runs. onAnimEnd only disables it.
        UnityEvent begin = Build.Get<UnityEvent>(anim, "onAnimBegin");
        begin.AddListener(popup.Enable);
        begin.AddListener(anim.OnWeaponRevealAnimBegin);
        Build.Get<UnityEvent>(anim, "onAnimEnd").AddListener(popup.Disable);
        s.weaponReveal = anim;
        return anim;
    }

    /// <summary>
    /// Names a list row after the name it shows, so that the device can tap it by that name.
    /// </summary>
    internal class RowName : MonoBehaviour
    {
        /// <summary>
        /// Set in Row() to the text that WeaponUI shows as the weapon name.
        /// </summary>
        [SerializeField] private TMP_Text shown = null;

        /// <summary>
        /// Runs after every Update, so a name change made earlier in the frame is picked up the
        /// same frame. Comparing first avoids renaming the object every frame.
        /// </summary>
        private void LateUpdate()
        {
            if (gameObject.name != shown.text)
            {
                gameObject.name = shown.text;
            }
        }
    }
}

// The campaign scene: the world (base, player, heroes' places, field edges), the day's stage with
// its enemies, coins, the end, pause and countdown screens, the day's cinematic and the tutorials.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
// The scene builder is named Build, as Scenes calls it, which hides the tools' class inside this one.
using Make = Build;

public static class CampaignParts
{
    /// <summary>
    /// The scene's pooled prefabs, built by Templates. They are static, so a later Build reuses
    /// them instead of making new ones.
    /// </summary>
    private static GameObject coin;
    private static GameObject crate;
    private static GameObject spark;
    private static GameObject blood;
    private static GameObject goldText;
    private static GameObject crateText;
    private static GameObject damageText;
    private static GameObject hpBar;
    private static GameObject progressNode;

    /// <summary>
    /// Builds the whole campaign scene in one pass. Templates runs first because the pools, effects
    /// and world canvas below take its prefabs. Later parts are wired through Make.Set by
    /// serialized field name, so a renamed field makes Build throw an ArgumentException.
    /// </summary>
    public static void Build()
    {
        Templates();
        Transform ui = Scenes.Common("Campaign");
        SceneTransition transition = Scenes.Transition(ui);
        Camera camera = null;
        // Keeps the first scene object with a Camera; later matches are ignored. If no camera
        // exists, camera stays null and the next line throws.
        foreach (GameObject go in Host.SceneObjects())
        {
            if (camera == null)
            {
                camera = go.GetComponent<Camera>();
            }
        }
        Make.Add<CameraShaker>(camera.gameObject);

        // The services the pooled copies wake into.
        Make.Add<WorldPool>(Make.Object("WorldPool"));
        // Fill gives each of EnemyAudio's empty serialized references a child object or a blank
        // clip, so it works without audio assets.
        Make.Fill(Make.Add<EnemyAudio>(Make.Object("EnemyAudio")));
        Make.Set(Make.Add<ParticlesManager>(Make.Object("ParticlesManager")), "sparkPrefab", spark, "bloodPrefab", blood);
        GameObject world = Make.Object("WorldCanvas");
        // The world canvas object has a plain Transform, so its three layers are plain children
        // too. It also gets the floating text and HP bar prefabs from Templates.
        Make.Set(Make.Add<WorldCanvas>(world), "pickupLayer", Make.Object("PickupLayer", world.transform), "goldText", goldText,
            "crateText", crateText, "damageLayer", Make.Object("DamageLayer", world.transform), "damageText", damageText,
            "hpLayer", Make.Object("HPLayer", world.transform), "enemyHPBar", hpBar);
        GameObject pool = Make.Object("EnemyPool");
        // EnemyParts.Enemies supplies the enemy list, and the pool's AudioSource sits on the
        // pool's own object.
        Make.Set(Make.Add<EnemyPool>(pool), "enemies", EnemyParts.Enemies(), "audioSource", Make.Add<AudioSource>(pool));

        // The field: projectiles leave through the bounds, bouncing ones and swooping bosses turn at
        // the borders above and below.
        Zone("Bounds", "Bounds", 0f, new Vector2(22f, 13f));
        // Each border is a 24 by 1 box centred at y 5.9 or -5.9, so it covers y 5.4 to 6.4 on its
        // side. The Bounds box above is 22 by 13 and reaches y 6.5.
        Zone("BorderTop", "Border", 5.9f, new Vector2(24f, 1f));
        Zone("BorderBottom", "Border", -5.9f, new Vector2(24f, 1f));

        // The screens of the game's states.
        GameStateHandler state = Make.Add<GameStateHandler>(Make.Object("GameStateHandler"));
        // PauseScript shares the state handler's object and starts disabled. The handler receives
        // it through its pauseScript field further down.
        PauseScript pauseScript = Make.Add<PauseScript>(state.gameObject);
        pauseScript.enabled = false;
        // The backdrop is a hidden popup of its own. It becomes the state handler's canvasEvent,
        // and its events switch the HUD below.
        CanvasEvents backdrop = Make.Popup(ui, "Backdrop");

        CanvasEvents won = Make.Popup(ui, "VictoryScreen");
        // Each end screen gets its texts as named TextMeshPro children, wired into its handler by
        // field name.
        VictoryScreenHandler victory = Make.Set(Make.Add<VictoryScreenHandler>(won.gameObject), "canvasEvent", won,
            "formula", ShopParts.Formulas(), "transition", transition, "dayText", Make.Text(won.transform, "VictoryDay"),
            "goldText", Make.Text(won.transform, "VictoryGold"), "statsText", Make.Text(won.transform, "VictoryStats"));
        Make.Button(won.transform, "Next", transition.LoadCampaignMode);
        Make.Button(won.transform, "ToShop", transition.LoadShop);

        CanvasEvents lost = Make.Popup(ui, "DefeatScreen");
        DefeatScreenHandler defeat = Make.Set(Make.Add<DefeatScreenHandler>(lost.gameObject), "canvasEvent", lost,
            "dayText", Make.Text(lost.transform, "DefeatDay"), "statsText", Make.Text(lost.transform, "DefeatStats"));
        // Retry loads the campaign mode, the same as Next on the victory screen.
        Make.Button(lost.transform, "Retry", transition.LoadCampaignMode);
        Make.Button(lost.transform, "ToShop", transition.LoadShop);

        CanvasEvents paused = Make.Popup(ui, "PauseScreen");
        Make.Text(paused.transform, "PauseTitle", "PAUSED");
        PauseScreenHandler pause = Make.Set(Make.Add<PauseScreenHandler>(paused.gameObject), "canvasEvent", paused,
            "gameState", state, "transition", transition);
        Make.Button(paused.transform, "Resume", pause.OnResume);
        Make.Button(paused.transform, "Quit", pause.OnQuit);

        CanvasEvents counting = Make.Popup(ui, "CountdownScreen");
        TextMeshProUGUI number = Make.Text(counting.transform, "Countdown");
        // Make.Set returns its target, so the number's scale ease can be built inline and passed
        // in as countdownLerp.
        CountdownScript countdown = Make.Set(Make.Add<CountdownScript>(counting.gameObject), "countdownText", number,
            "countdownLerp", Make.Set(Make.Add<EaseOutBackScale>(number.gameObject), "onEnable", false, "time", 0.3f), "seconds", 3);
        // Both listeners are added at runtime in this order. When the countdown ends, its screen
        // hides and then the state handler's OnGame runs.
        UnityEvent countdownEnd = Make.Get<UnityEvent>(countdown, "onCountdownEnd");
        countdownEnd.AddListener(counting.Disable);
        countdownEnd.AddListener(state.OnGame);
        CountdownScreenHandler counter = Make.Set(Make.Add<CountdownScreenHandler>(counting.gameObject), "canvasEvent", counting,
            "countdown", countdown);
        // The state handler is wired last, once every screen it switches between exists.
        Make.Set(state, "canvasEvent", backdrop, "victory", victory, "defeat", defeat, "pause", pause, "countdown", counter,
            "pauseScript", pauseScript);

        // The HUD; the backdrop of the end, pause and countdown screens covers its pause button and spell bar.
        Canvas hud = Make.Canvas(ui, "Hud", true);
        Make.Button(hud.transform, "Pause", state.OnPause).transform.localPosition = new Vector3(880f, 480f, 0f);
        // Toggling Canvas.enabled only stops the HUD from drawing; its objects stay active, so
        // their components keep running.
        Make.Get<UnityEvent>(backdrop, "onEnable").AddListener(() => hud.enabled = false);
        Make.Get<UnityEvent>(backdrop, "onDisable").AddListener(() => hud.enabled = true);
        // The gold text and the stage progress bar sit directly under ui, not under the HUD
        // canvas, so they stay visible while the backdrop hides the HUD.
        TextMeshProUGUI gold = Make.Text(ui, "Gold");
        RectTransform progress = (RectTransform)Make.Object("StageProgress", ui, true).transform;
        progress.sizeDelta = new Vector2(600f, 24f);
        SpellHUDManager spells = SpellParts.Battle(hud.transform);

        // The wall and its keeper.
        GameObject wall = Make.Object("Base");
        wall.tag = "Base";
        wall.transform.position = new Vector3(-8.5f, 0f, 0f);
        // The wall's 2 by 10.8 collider is centred at x -8.5, so it spans x -9.5 to -7.5.
        Make.Add<BoxCollider2D>(wall).size = new Vector2(2f, 10.8f);
        Base playerBase = Make.Set(Make.Add<Base>(wall), "gameState", state, "healthBar", Make.Add<Image>(Make.Object("HealthBar", ui)),
            "healthText", Make.Text(ui, "BaseHealth"), "manaBar", Make.Add<Image>(Make.Object("ManaBar", ui)), "manaText", Make.Text(ui, "BaseMana"));
        GameObject keeper = Make.Object("Player");
        keeper.transform.position = new Vector3(-8.3f, 0f, 0f);
        Make.Add<Animator>(keeper);
        Transform hand = Make.Object("Hand", keeper.transform).transform;
        hand.localPosition = new Vector3(0.5f, 0f, 0f);
        // The Hand child sits 0.5 to the right of the keeper, at world x -7.8.
        PlayerAnim player = Make.Set(Make.Add<PlayerAnim>(keeper), "hand", hand);
        // There is one hero place per HeroesData.NUM_SLOTS, each a child of the wall, stacked down
        // from local y 3.5 in steps of 1.4. Slots 0, 1 and 2 sit at y 3.5, 2.1 and 0.7, all at
        // world x -9.0.
        Transform[] heroes = new Transform[HeroesData.NUM_SLOTS];
        for (int i = 0; i < heroes.Length; i++)
        {
            heroes[i] = Make.Object("HeroSlot" + i, wall.transform).transform;
            heroes[i].localPosition = new Vector3(-0.5f, 3.5f - 1.4f * i, 0f);
        }

        // Coins: dropped by the dead, picked up by dragging over them or when they time out.
        GameObject goldObject = Make.Object("GoldManager");
        // Both arrays are indexed by the Resource value. Pools are made here for gold and crates.
        ObjectPool[] pickups = new ObjectPool[5];
        pickups[(int)Resource.GOLD] = Pool(goldObject, coin);
        pickups[(int)Resource.CRATE] = Pool(goldObject, crate);
        AudioSourceComponent[] sounds = new AudioSourceComponent[5];
        for (int i = 0; i < sounds.Length; i++)
        {
            // Each pickup sound is filled, so it gets blank clips of its own.
            sounds[i] = Make.Fill(Make.Add<AudioSourceComponent>(Make.Object("PickupAudio" + i, goldObject.transform)));
        }
        GoldManager golds = Make.Set(Make.Add<GoldManager>(goldObject), "goldText", gold, "pickupPool", pickups, "pickupAudio", sounds);
        GameObject collector = Make.Object("CoinCollector");
        Make.Add<CircleCollider2D>(collector).radius = 0.5f;
        // The collector is a 0.5 radius circle with its own Rigidbody2D, and it gets the found
        // camera.
        Make.Set(Make.Add<CoinCollector>(collector), "mainCamera", camera, "rigid", Make.Add<Rigidbody2D>(collector));

        // The day.
        GameObject music = Make.Object("StageBGM");
        // Stage and boss music each get their own child object, source and controller.
        StageBGM bgm = Make.Set(Make.Add<StageBGM>(music), "stageBGM", Music(music, "StageMusic"), "bossBGM", Music(music, "BossMusic"));
        StageManager stage = Make.Set(Make.Add<StageManager>(Make.Object("StageManager")), "stagePool", EnemyParts.Stages(),
            "bossStagePool", EnemyParts.BossStages(), "gameState", state, "stageBGM", bgm, "progressBar", progress,
            "progressNodePrefab", progressNode);

        // GameLoader is wired last, since it takes the hero places, tutorials, cinematic, stage,
        // gold, spells, player, wall and music built above.
        Make.Set(Make.Add<GameLoader>(Make.Object("GameLoader")), "heroParent", heroes, "tutorial", Tutorials(ui),
            "cinematic", Cinematic(ui, transition), "stage", stage, "gold", golds, "spellHUD", spells, "player", player,
            "playerBase", playerBase, "stageBGM", bgm);
    }

    /// <summary>
    /// Day 1's story, told line by line after a tap on the black screen.
    /// </summary>
    private static CinematicManager Cinematic(Transform ui, SceneTransition transition)
    {
        // The cinematic canvas starts hidden.
        Canvas canvas = Make.Canvas(ui, "CinematicScreen", false);
        CinematicDirectory directory = Make.Add<CinematicDirectory>(canvas.gameObject);
        // One cinematic entry whose three lines are shown in list order.
        Make.Set(directory, "cinematic", new List<CinematicContent>
        {
            new CinematicContent { text = new List<string> { "Night falls on the last town.", "Only the old wall stands in the way.", "Hold it, keeper." } },
        });
        AnimatedText text = Make.Add<AnimatedText>(Make.Object("CinematicText", canvas.transform));
        // textUI is set before Fill, and Fill only fills references that are still empty, so this
        // TextMeshPro stays.
        Make.Set(text, "textUI", Make.Add<TextMeshProUGUI>(text.gameObject), "textPerSecond", 40f);
        Make.Fill(text);
        CinematicManager cinematic = Make.Add<CinematicManager>(canvas.gameObject);
        Make.Add<CanvasGroup>(canvas.gameObject);
        GameObject hint = Make.Text(canvas.transform, "TapHint", "Tap to begin").gameObject;
        // Two FadeScripts with fadeIn off: 0.5 seconds on the whole canvas and 0.3 seconds on the
        // tap hint.
        Make.Set(cinematic, "canvas", canvas, "directory", directory, "transition", transition, "text", text, "timeBetweenTexts", 1f,
            "fade", Make.Set(Make.Add<FadeScript>(canvas.gameObject), "onEnable", false, "fadeIn", false, "time", 0.5f),
            "gesture", Make.Set(Make.Add<FadeScript>(hint), "onEnable", false, "fadeIn", false, "time", 0.3f));
        // The button on the cinematic canvas passes each tap to the manager's OnClick.
        Make.Button(canvas.transform, "Cinematic", cinematic.OnClick);
        return cinematic;
    }

    /// <summary>
    /// The hints of day 1 (shooting) and day 3 (spells), hidden until the tutorial shows them.
    /// </summary>
    private static TutorialManager Tutorials(Transform ui)
    {
        GameObject shoot = Make.Object("ShootTutorial", ui);
        Make.Text(shoot.transform, "ShootHint", "Hold the screen to shoot");
        // Each hint object is built with its text and then deactivated.
        shoot.SetActive(false);
        GameObject spell = Make.Object("SpellTutorial", ui);
        Make.Text(spell.transform, "SpellHint", "Tap or drag a spell onto the enemies");
        spell.SetActive(false);
        return Make.Set(Make.Add<TutorialManager>(Make.Object("TutorialManager")), "shootTutorial", shoot, "spellTutorial", spell);
    }

    /// <summary>
    /// A tagged box collider centred at x 0 and height y. Setting a tag the project does not define
    /// makes Unity throw.
    /// </summary>
    private static void Zone(string name, string tag, float y, Vector2 size)
    {
        GameObject zone = Make.Object(name);
        zone.tag = tag;
        zone.transform.position = new Vector3(0f, y, 0f);
        Make.Add<BoxCollider2D>(zone).size = size;
    }

    private static ObjectPool Pool(GameObject parent, GameObject prefab)
    {
        // The pool object is named after its prefab and placed under the given parent.
        ObjectPool pool = Make.Add<ObjectPool>(Make.Object(prefab.name + "Pool", parent.transform));
        pool.SetPrefab(prefab);
        return pool;
    }

    private static AudioSourceController Music(GameObject parent, string name)
    {
        GameObject go = Make.Object(name, parent.transform);
        AudioSource source = Make.Add<AudioSource>(go);
        // The source gets an AudioClip created in code, because no clip asset is assigned here.
        source.clip = new AudioClip();
        return Make.Set(Make.Add<AudioSourceController>(go), "audioSource", source);
    }

    /// <summary>
    /// The pooled prefabs of the scene, built once.
    /// </summary>
    private static void Templates()
    {
        // coin is built first, so a non-null coin means every prefab already exists and nothing is
        // rebuilt.
        if (coin != null)
        {
            return;
        }
        coin = Pickup("GoldCoin", Resource.GOLD);
        crate = Pickup("Crate", Resource.CRATE);
        spark = Effect("Spark", 0.3f);
        blood = Effect("Blood", 0.5f);
        goldText = Floating("GoldText");
        crateText = Floating("CrateText");
        damageText = Floating("DamageText");

        // The HP bar and the progress node are made with the same true argument as the floating
        // texts. Make.Object gives children a RectTransform whenever the parent's transform is
        // one.
        hpBar = Host.CreatePrefab("EnemyHPBar", true);
        Image fill = Make.Add<Image>(Make.Object("Fill", hpBar.transform));
        // rect is the bar's own transform, and barFill is its Fill child.
        Make.Set(Make.Add<EnemyHealthBar>(hpBar), "rect", hpBar.transform, "barFill", fill);

        progressNode = Host.CreatePrefab("ProgressNode", true);
        Image[] images = new Image[4];
        // The names match the node's fields and are set by index below, so both arrays must stay
        // in the same order.
        string[] names = { "image", "filledImage", "flash", "mask" };
        for (int i = 0; i < images.Length; i++)
        {
            images[i] = Make.Add<Image>(Make.Object(names[i], progressNode.transform));
        }
        Make.Add<Slider>(progressNode);
        Make.Add<FadeScript>(progressNode);
        Make.Add<EaseOutBackPosition>(progressNode);
        Make.Add<CanvasGroup>(progressNode);
        // fillTransform is a separate child named fill, distinct from the filledImage child.
        Make.Set(Make.Add<StageProgressBarNode>(progressNode), "image", images[0], "filledImage", images[1], "flash", images[2],
            "mask", images[3], "fillTransform", Make.Object("fill", progressNode.transform).transform);
    }

    private static GameObject Pickup(string name, Resource resource)
    {
        GameObject p = Host.CreatePrefab(name);
        // Gold coins and crates share the Coin tag; only the Coin component's resource field tells
        // them apart.
        p.tag = "Coin";
        Make.Add<CircleCollider2D>(p).radius = 0.35f;
        Make.Add<SpriteRenderer>(p);
        Make.Set(Make.Add<Coin>(p), "resource", resource);
        return p;
    }

    private static GameObject Effect(string name, float time)
    {
        GameObject p = Host.CreatePrefab(name);
        Make.Add<SpriteRenderer>(p);
        // Sparks despawn after 0.3 seconds and blood after 0.5.
        Make.Set(Make.Add<PooledObjectTimedDestroy>(p), "timeBeforeDespawn", time);
        return p;
    }

    private static GameObject Floating(string name)
    {
        GameObject p = Host.CreatePrefab(name, true);
        Make.Add<TextMeshProUGUI>(p);
        // Gold, crate and damage texts all despawn after 0.8 seconds.
        Make.Set(Make.Add<PooledObjectTimedDestroy>(p), "timeBeforeDespawn", 0.8f);
        return p;
    }
}

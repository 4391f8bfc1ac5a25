// The scenes the scripts load, built in code as their scene files would be, and what every scene shares.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Scenes
{
    /// <summary>
    /// These names are the keys the builders are registered under in Register, and SplashScene and
    /// SceneTransition receive them to pick the scene to load next.
    /// </summary>
    public const string Splash = "Splash";
    public const string Menu = "MainMenu";
    public const string Shop = "Shop";
    public const string Campaign = "Campaign";

    public static void Register()
    {
        Host.RegisterScene(Splash, BuildSplash);
        Host.RegisterScene(Menu, BuildMenu);
        // The lambda drops the ShopScene that Build returns.
        Host.RegisterScene(Shop, () => ShopScene.Build());
        Host.RegisterScene(Campaign, () => CampaignParts.Build());
        // Each loaded scene is logged to standard output, where the device's output also goes,
        // e.g. "[scene] Splash".
        Host.onSceneLoaded = name => Console.WriteLine("[scene] " + name);
    }

    public static void Start()
    {
        // The builders are registered before the first load so that Splash already has one when
        // LoadScene asks for it.
        Register();
        Host.LoadScene(Splash);
    }

    private static void BuildSplash()
    {
        Transform ui = Common("Splash");
        Build.Text(ui, "Title", "TAP DEFENCE");
        // The splash script is told to go on to MainMenu.
        Build.Set(Build.Add<SplashScene>(ui.gameObject), "menuScene", Menu);
        Build.Add<PlayGameService>(Build.Object("PlayGameService"));
    }

    private static void BuildMenu()
    {
        Transform ui = Common("Menu");
        Build.Text(ui, "Title", "TAP DEFENCE");
        Build.Text(ui, "Hint", "Tap anywhere");
        MainMenu menu = Build.Add<MainMenu>(ui.gameObject);
        // The transition and popup hang under the menu's canvas, so they are rebuilt with every
        // menu load.
        Build.Set(menu, "sceneTransition", Transition(ui), "confirmationPopup", Confirmation(ui));
        // The button is made after the MainMenu component because its handler is bound to that
        // instance.
        Build.Button(ui, "TapAnywhere", menu.OnTapAnywhere);
    }

    /// <summary>
    /// The camera, the event system, the saved data with its directories and play statistics, and the
    /// overlay canvas that the scene's UI hangs under (its position is the screen's centre, in pixels).
    /// </summary>
    public static Transform Common(string name)
    {
        // At z -10 the camera sits in front of the scene at z 0, and an orthographic size of 5.4
        // shows y from -5.4 to 5.4.
        GameObject camera = Build.Object("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        Build.Add<Camera>(camera).orthographicSize = 5.4f;
        Build.Add<EventSystem>(Build.Object("EventSystem"));

        // Every scene calls Common, so each load builds a fresh GameData with its own directory
        // prefabs.
        Build.Set(Build.Add<GameData>(Build.Object("GameData")),
            "StatDirectoryPrefab", ShopParts.StatDirectory(),
            "SkillDirectoryPrefab", ShopParts.SkillDirectory(),
            "SpellDirectoryPrefab", SpellParts.Directory(),
            "HeroDirectoryPrefab", HeroParts.Directory());
        Build.Add<GameplayStatistics>(Build.Object("GameplayStatistics"));
        Build.Set(Build.Add<GameDirectory>(Build.Object("GameDirectory")), "weaponDirectory", WeaponParts.Directory());

        Canvas ui = Build.Canvas(null, name + "Canvas", true);
        // On a 1920 by 1080 screen this puts the canvas at (960, 540, 0) and the size line below
        // makes it 1920 by 1080.
        ui.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        ((RectTransform)ui.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        return ui.transform;
    }

    /// <summary>
    /// The fade that covers scene changes.
    /// </summary>
    public static SceneTransition Transition(Transform ui)
    {
        SceneTransition transition = Build.Add<SceneTransition>(Build.Object("SceneTransition", ui));
        Build.Set(transition, "menuScene", Menu, "shopScene", Shop, "campaignScene", Campaign);
        // The fade is a CanvasGroup on a child of the transition.
        Build.Add<CanvasGroup>(Build.Object("fade", transition.transform));
        return Build.Fill(transition);
    }

    /// <summary>
    /// The yes/no popup: Yes and No buttons.
    /// </summary>
    public static ConfirmationPopup Confirmation(Transform ui)
    {
        CanvasEvents events = Build.Popup(ui, "ConfirmationPopup");
        ConfirmationPopup popup = Build.Add<ConfirmationPopup>(events.gameObject);
        Build.Set(popup, "canvasEvent", events,
            "headerText", Build.Text(events.transform, "ConfirmHeader"),
            "descText", Build.Text(events.transform, "ConfirmText"));
        // Yes calls OnConfirm and No calls OnClose on the same popup.
        Build.Button(events.transform, "Yes", popup.OnConfirm);
        Build.Button(events.transform, "No", popup.OnClose);
        return popup;
    }
}

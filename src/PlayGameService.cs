using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayGameService : MonoBehaviour
{
    static private PlayGameService service;

    // Awake function from Unity's MonoBehavior
    void Awake()
    {
        // The first instance becomes the persistent service. Any later copy, for example from
        // reloading a scene, destroys itself.
        if (service == null)
        {
            Initialize();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Initialize()
    {
        // configuring game object/script so that it can connect/interact with Google Play Games

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .Build();

        // The client must be initialized before Activate makes it the Social platform.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Sign-in and the static reference follow. DontDestroyOnLoad then keeps this object alive
        // across scenes.
        PlayGamesPlatform.Activate();

        // connecting

        SignIn();

        // making sure game object persists throughout many different scenes/areas
        service = this;
        DontDestroyOnLoad(gameObject);
    }

    public static void SignIn(UnityEngine.Events.UnityAction callback = null)
    {
        // The callback runs on success and on failure alike. Callers should check IsOnline for the
        // result.
        Social.localUser.Authenticate((bool success) =>
        {
            if (callback != null) callback();
        });
    }

    public static bool IsOnline()
    {
        return Social.localUser.authenticated;
    }
}

// The launch, and saving and resuming.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts at a scene and follows Host.sceneName through waits and taps.
/// </summary>
public class LaunchTests
{
    [Fact]
    public void SplashLeadsToTheMenuAndANewPlayerToTheCampaign()
    {
        using Play play = new Play(Scenes.Splash);
        play.Do("wait 2.5");
        Assert.Equal(Scenes.Splash, Host.sceneName);
        play.Do("wait 1");
        // The splash changes to the menu between 2.5 s and 3.5 s.
        Assert.Equal(Scenes.Menu, Host.sceneName);

        // A tap while the scene still fades in is ignored.
        play.Do("tap TapAnywhere", "wait 0.2");
        Assert.Equal(Scenes.Menu, Host.sceneName);
        play.Do("wait 1", "tap TapAnywhere", "wait 1");
        // A new player, with no stage saved yet, is sent to the campaign.
        Assert.Equal(Scenes.Campaign, Host.sceneName);
    }

    [Fact]
    public void AReturningPlayerGoesToTheShop()
    {
        using Play play = new Play(Scenes.Menu, () => GameData.resource.data.stage = 2);
        play.Do("wait 1", "tap TapAnywhere", "wait 1");
        Assert.Equal(Scenes.Shop, Host.sceneName);
    }

    [Fact]
    public void EscapeAsksBeforeExiting()
    {
        using Play play = new Play(Scenes.Menu);
        string shown = play.Do("wait 1", "key Escape", "show");
        Assert.Contains("Are you sure you want to exit?", shown);
        play.Do("tap No");
        Assert.False(Host.quit);
        // No closes the dialog without quitting, and its buttons go with it.
        Assert.Null(Play.Find("Yes"));

        Assert.DoesNotContain("Exception", play.Do("key Escape", "tap Yes"));
        Assert.True(Host.quit);
    }

    [Fact]
    public void ProgressIsSavedAndResumedAtTheNextStart()
    {
        string data;
        using (Play first = new Play(Scenes.Shop, () => GameData.resource.data.gold = 1000))
        {
            data = first.data;
            first.Do("wait 1", "tap UpgradeDamage", "wait 0.5");
            // What is not yet saved is saved at quit.
            GameData.resource.data.gold = 777;
            Assert.DoesNotContain("Exception", first.Do("quit"));
        }
        Assert.Equal(1, GameData.stat.data.statLevel[(int)STAT.Damage]);

        // A new start reads the saves back.
        GameData.stat.data.statLevel[(int)STAT.Damage] = 0;
        // Without setup, the constructor neither loads nor saves, so the scene's start reads the
        // earlier folder's data.
        using (Play second = new Play(Scenes.Shop, null, data))
        {
            second.Do("wait 1");
            Assert.Equal(1, GameData.stat.data.statLevel[(int)STAT.Damage]);
            Assert.Equal(777, GameData.resource.data.gold);
        }
    }

    [Fact]
    public void ASaveFromBeforeTheLastStatsAndTabsStillLoads()
    {
        using Play play = new Play(Scenes.Shop, () =>
        {
            // Arrays shorter than the game's counts, as an earlier save would hold; loading must
            // lengthen them to NUM_STAT and NUM_IDS.
            GameData.stat.data.statLevel = new int[] { 2, 0, 0, 0, 0, 0 };
            GameData.stat.data.statUnlocked = new bool[] { true, true, false, false, false, false };
            GameData.resource.data.tabUnlocked = new bool[] { true, false, false };
        });
        string shown = play.Do("wait 1", "show");
        Assert.DoesNotContain("Exception", shown);
        Assert.Contains("DamageLevel: 2", shown);
        Assert.Equal((int)STAT.NUM_STAT, GameData.stat.data.statUnlocked.Length);
        Assert.Equal((int)MENU_TAB.NUM_IDS, GameData.resource.data.tabUnlocked.Length);
    }

    [Fact]
    public void ADamagedSaveStartsOver()
    {
        string data;
        using (Play first = new Play(Scenes.Menu, () => GameData.resource.data.stage = 7))
        {
            data = first.data;
        }
        // Overwriting the resource save with text that is not a save must reset progress: the
        // stage returns to 1 instead of 7.
        File.WriteAllText(Path.Combine(data, "resource.dat"), "not a save");
        using Play play = new Play(Scenes.Shop, null, data);
        Assert.Equal(1, GameData.resource.data.stage);
    }
}

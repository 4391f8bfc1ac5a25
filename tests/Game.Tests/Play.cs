// A game on a fresh device: the scenes as the start builds them, driven by the device's commands.
using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly string data;
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private readonly Device device;

    /// <summary>
    /// Starts at scene with a new player's saves, changed first by setup (on GameData's managers)
    /// when given; a data folder from an earlier Play resumes it.
    /// </summary>
    public Play(string scene, Action setup = null, string data = null)
    {
        Host.Reset();
        // A new process: no statistics object has woken yet.
        typeof(GameplayStatistics).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        this.data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(this.data);
        Application.persistentDataPath = this.data;
        Console.SetOut(output);
        if (setup != null)
        {
            GameData.LoadData();
            setup();
            GameData.SaveData();
        }
        Scenes.Register();
        device = new Device(output);
        Host.LoadScene(scene);
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    public string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            device.Command(command);
        }
        return output.ToString().Substring(start);
    }

    /// <summary>
    /// The active object named name, or null.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Device.Find(name);
    }

    public static T Find<T>(string name) where T : Component
    {
        GameObject go = Device.Find(name);
        return go == null ? null : go.GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Find<TMP_Text>(name).text;
    }

    /// <summary>
    /// One enemy of that kind at (x, y), spawned as the stage spawns its waves.
    /// </summary>
    public static EnemyBase Spawn(EnemyPool.ID id, float x, float y)
    {
        EnemyPool.Instantiate(new StageWave { offsets = new[] { new Vector2(x, y) - (Vector2)Stage.spawnOrigin } }, id);
        foreach (GameObject go in Host.SceneObjects())
        {
            EnemyBase enemy = go.GetComponent<EnemyBase>();
            if (enemy != null && go.activeInHierarchy && (go.transform.position - new Vector3(x, y, 0)).magnitude < 0.01f)
            {
                return enemy;
            }
        }
        return null;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Host.Reset();
    }
}

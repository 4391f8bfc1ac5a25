// The start: what the Unity player and the phone would do. It registers the scene builders, loads the
// splash scene and reads the device's commands from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tapdefence");
        for (int i = 0; i < args.Length - 1; i++)
        {
            if (args[i] == "--data")
            {
                data = args[i + 1];
            }
        }
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;

        Scenes.Start();
        new Device(Console.Out).Run(Console.In);
        return 0;
    }
}

using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene of example/ and drives it with the commands a player types. The save goes to a
/// folder of the tests' own, never the player's.
/// </summary>
internal static class Play
{
    [ModuleInitializer]
    internal static void UseOwnSaveFolder()
    {
        Host.DataPath = Path.Combine(Path.GetTempPath(), "space-game-tests");
    }

    public static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    public static string Scene(string name, bool keepSave = false)
    {
        if (!keepSave)
        {
            File.Delete(SavePath);
        }
        Scenes.Load(name);
        Host.RunFrame();
        return Program.Describe();
    }

    public static string Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Run(command);
        }
        return Program.Describe();
    }
}

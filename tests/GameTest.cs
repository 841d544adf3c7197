using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The engine's state is static (PlayerPrefs, Time.timeScale, the loaded scene), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh, as a first start, and drives it with typed commands.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        StoreController.paid = false;
        typeof(MainMenuScript).GetField("startlogoval", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        Game.Start();
    }

    // Runs the commands and returns what they printed.
    protected static string Run(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { foreach (var command in commands) Game.Run(command); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // From the main menu to the level's objective dialog with the first bus; mode is TimeTrial or Arcade.
    protected static void ToLevel(string mode, int index = 0) =>
        Run("click MainMenuScript." + mode + "ModeClicked", "click LevelSelectionScript.LevelButtonClicked " + index,
            "click BusSelectionScriptNew.SelectButtonClicked");

    protected static bool Shown(string name) => GameObject.Find(name);

    protected static bool ImageShown(string name) => GameObject.Find(name).GetComponent<Image>().enabled;

    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static bool Playing(string name) => GameObject.Find(name).GetComponent<AudioSource>().isPlaying;
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>Each test starts from an empty scene, empty PlayerPrefs in a file of its own, the
/// control cohort, English and the invariant number format. Launch() starts the game as the
/// start does; the tests then play it with the start's commands.</summary>
public abstract class GameTest : IDisposable
{
    public const string PerfectSwipe = "swipe 540 400 540 1180", MissSwipe = "swipe 540 400 540 900";
    protected readonly List<string> Output = new List<string>();
    protected Host Game;

    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "prefs.txt"));
    }

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Environment.SetEnvironmentVariable("AB_COHORT", "Control");
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        LanguageManager.currentLanguageNumber = 0;
        Debug.Sink = Output.Add;
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        Debug.Sink = Console.WriteLine;
    }

    /// <summary>Builds the game and runs its first frame, as the start does.</summary>
    protected Host Launch()
    {
        Engine.Reset();
        Game = new Host(Output.Add);
        return Game;
    }

    /// <summary>Ends this run of the game, as the device closing it would, and starts it again.</summary>
    protected Host Relaunch()
    {
        Game.Run("quit");
        return Launch();
    }

    protected void Run(params string[] commands)
    {
        foreach (string c in commands) Game.Run(c);
    }

    protected GameManager Gm { get { return Game.Scene.GameManager; } }

    protected static GameObject Find(string name)
    {
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    protected static string Text(string name)
    {
        GameObject go = Find(name);
        return go == null ? null : go.GetComponent<Text>().text;
    }

    /// <summary>The sword in the player's hand.</summary>
    protected static Player Sword()
    {
        return Object.FindObjectsOfType<Player>().Single(p => p.GetComponent<AutoFlipScript>() == null);
    }

    protected static AutoFlipScript[] Flippers()
    {
        return Object.FindObjectsOfType<AutoFlipScript>().Where(a => a.GetComponent<Player>() == null).ToArray();
    }

    protected static int Pref(string key) { return PlayerPrefs.GetInt(key, 0); }

    protected static void Own(string item) { PlayerPrefs.SetInt(item + Constants.IS_PURCHASED, 1); }

    protected void SetCash(double cash)
    {
        Run("click CheatButton", "type CashInput " + cash.ToString(CultureInfo.InvariantCulture), "click SetCashButton");
    }
}

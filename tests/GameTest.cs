using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>Each test starts from an empty scene, empty PlayerPrefs in a file of its own, English
/// and the invariant number format.</summary>
public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "prefs.txt"));
    }

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        LanguageManager.currentLanguageNumber = 0;
    }

    public virtual void Dispose()
    {
        Engine.Reset();
    }
}

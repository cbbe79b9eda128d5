using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts scene_game the way Program does, on a fresh engine, with PlayerPrefs in a file of the
/// test's own and the language taken from LANG.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
    }

    /// <summary>
    /// Loads the scene; saved keys given here are written first, as an earlier session would.
    /// </summary>
    protected void Start(Action save = null)
    {
        Engine.Reset();
        if (save != null)
        {
            save();
            PlayerPrefs.Save();
        }
        UnityEngine.Random.InitState(7);
        Host.Start();
    }

    /// <summary>
    /// Closes the daily reward that opens by itself and swims up once, which starts the run.
    /// </summary>
    protected void StartRun()
    {
        Host.Click("CloseDaily");
        Host.Swipe(0, 400);
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given number.
    /// </summary>
    protected static bool Until(Func<bool> condition, int frames = 3000)
    {
        for (var i = 0; i < frames && !condition(); i++)
        {
            Host.Frames(1);
        }
        return condition();
    }

    protected static GameController Game => GameController.Instance;

    protected static OctopusController Octopus => Game.OctopusController;

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(PrefsFile);
    }
}

using System;
using System.IO;
using System.Linq;
using Rewired;
using Steamworks;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the host does (MenuScene first), with a PlayerPrefs file of its own, and runs typed
/// commands through the host's Commands.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected Play()
    {
        PlayerPrefs.path = prefs;
        UnityEngine.Random.InitState(7);
        Time.timeScale = 1;
        Engine.quit = false;
        Engine.sounds.Clear();
        Engine.exceptions.Clear();
        SteamUserStats.achievements.Clear();
        SteamUserStats.leaderboards.Clear();
        CrossData.startingLevel = 1;
        CrossData.lastHighScore = 0;
        CrossData.fartsOn = true;
        CrossData.stretchOn = true;
        foreach (var axis in new[] { "Move Horizontal", "Move Vertical", "Fire Horizontal", "Fire Vertical" }) InputDevice.SetAxis(axis, 0);
        foreach (var action in new[] { "Explode", "Slow Time", "Pause", "Cancel", "Confirm" }) InputDevice.Release(action);
        InputDevice.joystickCount = 0;
        Commands.Start();
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>Runs typed commands, one a line; returns what they printed.</summary>
    protected static string Run(params string[] lines) => string.Join("\n", lines.Select(Commands.Run));

    /// <summary>From the menu: START, then the level select's first row (level 1), then waits for the level to be live.</summary>
    protected static void StartGame()
    {
        Run("press Confirm", "press Confirm");
        Assert.Equal("GameScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Run("wait 6");
    }

    protected static GameObject GameManager => GameObject.FindGameObjectWithTag("GameManager");
    protected static GameObject AudioManager => GameObject.FindGameObjectWithTag("AudioManager");
    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}

using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Death, lives and respawn; pause; game over and the high score; the game-start achievement; the Steam test upload.</summary>
public class LifeTests : Play
{
    static LiveManager Lives => GameManager.GetComponent<LiveManager>();
    static string Scene => SceneManager.GetActiveScene().name;
    static string Label(string name) => Find<Text>(name).text;
    static string[] Board() => SteamUserStats.Ranked("HIGH_SCORES").Select(r => r.name + " " + r.score).ToArray();

    /// <summary>From the menu into the highest unlocked level (up from LEVEL 1 wraps to it), once its enemies are
    /// in and the player's start invulnerability is over.</summary>
    static void Begin(int level = 1)
    {
        PlayerPrefs.SetInt("Highest Level", level);
        Run("press Confirm", "key UpArrow", "press Confirm", "wait 8");
        Assert.Equal(level, GameManager.GetComponent<SpawnEnemy>().levelNumber);
        Assert.False(Player.GetComponent<KillPlayer>().invincable);
    }

    /// <summary>A chaser laid on the player: its trigger touches the player in the next frame.</summary>
    static void Touch()
    {
        Object.Instantiate(GameManager.GetComponent<SpawnEnemy>().chaser, Player.transform.position, Quaternion.identity);
        Run("wait 0.05");
    }

    [Fact]
    public void EnemyKillsPlayerWhoRespawnsAfterThreeSecondsInvulnerableForOne()
    {
        Begin();
        Engine.sounds.Clear();
        Touch();
        Assert.True(Player == null);
        Assert.Equal(5, Object.FindObjectsOfType<ThrowProjectilesAfterDeath>().Length);
        Assert.Equal(4, Lives.numberOfLives);
        Assert.Equal("LIVES: 4", Label("LivesLabel"));
        Assert.Contains("DeathSound", Engine.sounds);
        Run("wait 2.8");
        Assert.True(Player == null);
        Run("wait 0.2");
        Assert.Equal(Vector2.zero, (Vector2)Player.transform.position);
        // An enemy touching the new player within its first second does not kill it; after that one does.
        Run("wait 0.8");
        Touch();
        Assert.True(Player != null);
        Assert.Equal(4, Lives.numberOfLives);
        Run("wait 0.3");
        Touch();
        Assert.True(Player == null);
        Assert.Equal(3, Lives.numberOfLives);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void BumperLevelsRespawnThePlayerBelowTheBumper()
    {
        Begin(20);
        Touch();
        Run("wait 3.1");
        Assert.Equal(new Vector2(0, -5.25f), (Vector2)Player.transform.position);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PauseFreezesTheGameAndItsRowsResumeOrExit()
    {
        Begin();
        PauseGame pause = GameManager.GetComponent<PauseGame>();
        Transform enemy = GameObject.FindGameObjectWithTag("Enemy").transform;
        Run("press Pause");
        Assert.True(pause.paused);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "PAUSED!", "RESUME", "EXIT" }, new[] { Label("PauseLabel"), Label("ResumeLabel"), Label("ExitLabel") });
        Vector3 at = enemy.position;
        Run("wait 1");
        Assert.Equal(at, enemy.position);
        Assert.Equal(1, Find<Text>("PauseLabel").color.a);
        // Confirm on RESUME goes on.
        Run("press Confirm", "wait 0.5");
        Assert.False(pause.paused);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("", Label("PauseLabel"));
        Assert.NotEqual(at, enemy.position);
        // Cancel opens it too; up from RESUME wraps to EXIT, which leaves for the menu at full speed.
        Run("press Cancel", "key UpArrow", "wait 0.1");
        Assert.True(Find<Text>("ExitLabel").color.a < 1);
        Assert.Equal(1, Find<Text>("ResumeLabel").color.a);
        Run("press Confirm");
        Assert.Equal("MenuScene", Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LastLifeEndsTheGameWhoseMenuRestartsTheLevelOrExits()
    {
        PlayerPrefs.SetFloat("High Score", 500);
        Begin(10);
        GameManager.GetComponent<PointsManager>().totalPoints = 500;
        Lives.numberOfLives = 1;
        Touch();
        Assert.True(Lives.gameOver);
        Assert.Equal("GAME OVER!", Label("LevelLabel"));
        Assert.Equal("LIVES: 0", Label("LivesLabel"));
        // For 3 s the menu takes no input, nor does the pause; no player comes back.
        Run("press Confirm", "press Pause", "wait 2.8");
        Assert.False(GameManager.GetComponent<PauseGame>().paused);
        Assert.Equal("", Label("ResumeLabel"));
        Run("wait 0.2");
        Assert.True(Player == null);
        Assert.Equal(new[] { "LEVEL 10", "RESTART", "EXIT", "", "HIGH SCORE: 500" },
            new[] { Label("PauseLabel"), Label("ResumeLabel"), Label("ExitLabel"), Label("SubmitLabel"), Label("PowerUpLabel") });
        Assert.Equal(500, PlayerPrefs.GetFloat("High Score"));
        Assert.Equal(500, CrossData.lastHighScore);
        // A score equal to the high score: two rows, so down twice is back on RESTART, which reloads the level.
        GameObject before = GameManager;
        Run("key DownArrow", "key DownArrow", "press Confirm", "wait 0.1");
        Assert.Equal("GameScene", Scene);
        Assert.True(before == null);
        Assert.Equal(10, GameManager.GetComponent<SpawnEnemy>().levelNumber);
        Assert.Equal(5, Lives.numberOfLives);
        // EXIT goes back to the menu.
        Lives.numberOfLives = 0;
        Run("wait 3.1", "key DownArrow", "press Confirm");
        Assert.Equal("MenuScene", Scene);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void NewHighScoreIsStoredAndItsThirdRowSubmitsIt()
    {
        PlayerPrefs.SetFloat("High Score", 100);
        SteamUserStats.leaderboards["HIGH_SCORES"] = new List<LeaderboardRow>
        {
            new LeaderboardRow { user = new CSteamID(2), name = "Ann", score = 900 },
            new LeaderboardRow { user = SteamUser.GetSteamID(), name = "Player", score = 200 },
        };
        Begin();
        GameManager.GetComponent<PointsManager>().totalPoints = 250;
        Lives.numberOfLives = 1;
        Touch();
        Assert.Equal(250, PlayerPrefs.GetFloat("High Score"));
        Assert.Equal(250, CrossData.lastHighScore);
        Run("wait 3");
        Assert.Equal("NEW HIGH SCORE!", Label("PowerUpLabel"));
        Assert.Equal("SUBMIT SCORE", Label("SubmitLabel"));
        // Up from RESTART wraps to SUBMIT SCORE, which replaces the user's lower entry.
        Run("key UpArrow", "press Confirm");
        Assert.Equal("Score submitted!", Label("SubmittingLabel"));
        Assert.Equal(new[] { "Ann 900", "Player 250" }, Board());
        Assert.Equal("GameScene", Scene);
        // A higher entry of the user's is kept.
        SteamUserStats.SetScore("HIGH_SCORES", 400);
        Run("press Confirm");
        Assert.Equal(new[] { "Ann 900", "Player 400" }, Board());
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void StartingAGameSetsGameStarted()
    {
        Run("wait 1");
        Assert.Empty(SteamUserStats.achievements);
        Run("press Confirm", "press Confirm", "wait 0.1");
        Assert.Equal(new[] { "GAME_STARTED" }, SteamUserStats.achievements);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void SteamTestUploadsItsScoreFiveSecondsIntoItsOwnScene()
    {
        SteamUserStats.leaderboards["HIGH_SCORES"] = new List<LeaderboardRow>
        {
            new LeaderboardRow { user = new CSteamID(2), name = "Ann", score = 20000 },
        };
        // The menu uploads nothing.
        Run("wait 6");
        SteamAPI.RunCallbacks();
        Assert.Equal(new[] { "Ann 20000" }, Board());
        // The board is found at the scene's first frame; its result comes with the callbacks.
        SceneManager.LoadScene("SteamTest");
        Run("wait 0.1");
        SteamAPI.RunCallbacks();
        Run("wait 4.8");
        SteamAPI.RunCallbacks();
        Assert.Equal(new[] { "Ann 20000" }, Board());
        Run("wait 0.2");
        SteamAPI.RunCallbacks();
        Assert.Equal(new[] { "Ann 20000", "Player 13236" }, Board());
        Assert.Empty(Engine.exceptions);
    }
}

/*
 * Checks the main menu by typing commands through Play.Run into the MenuScene that Play's
 * constructor starts, with a fresh PlayerPrefs file and reset statics for each test. The
 * highlighted row is found by its pulsing alpha, panels by their activeSelf, and stored options by
 * reading PlayerPrefs and CrossData side by side. Several tests go on into GameScene to see a
 * setting take effect there. Every test ends by asserting that the engine recorded no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using Rewired.UI.ControlMapper;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The menu jobs, one test each, driven by typed commands from MenuScene.</summary>
public class MenuTests : Play
{
    /// <summary>
    /// Listed top to bottom: down from START reaches OPTIONS, two downs reach HOW TO PLAY, and up
    /// from START wraps to EXIT, then CREDITS.
    /// </summary>
    static readonly string[] menuRows = { "StartText", "OptionsText", "HowToPlayText", "CreditsText", "ExitText" };
    /// <summary>
    /// The menu skips rows above the stored Highest Level when moving, so these five are only the
    /// possible rows.
    /// </summary>
    static readonly string[] levelRows = { "LevelOneText", "LevelTenText", "LevelTwentyText", "LevelThirtyText", "LevelFourtyText" };

    /// <summary>
    /// Looked up on each use, because a scene reload replaces the Menu object.
    /// </summary>
    static CycleMainMenu Menu => Find<CycleMainMenu>("Menu");

    /// <summary>The one row whose text pulses (alpha below 1): the highlighted row.</summary>
    static string Lit(string[] rows) => rows.Single(r => Find<Text>(r).color.a < 1);

    /// <summary>Down to OPTIONS and open it.</summary>
    static void OpenOptions()
    {
        // One step down from START is OPTIONS.
        Run("key DownArrow", "press Confirm");
        Assert.True(Menu.optionsPanel.activeSelf);
    }

    [Fact]
    public void MainMenuMovesBetweenRowsAndExitQuits()
    {
        // The short wait lets frames run before any alpha is read.
        Run("wait 0.05");
        Assert.Equal("StartText", Lit(menuRows));
        Run("key DownArrow", "wait 0.05");
        Assert.Equal("OptionsText", Lit(menuRows));
        // Pushing the stick up and back to 0 moves the highlight one row, just as UpArrow does.
        Run("axis Move Vertical 1", "axis Move Vertical 0", "wait 0.05");
        Assert.Equal("StartText", Lit(menuRows));
        Run("key UpArrow", "wait 0.05");
        Assert.Equal("ExitText", Lit(menuRows));
        // Play's constructor sets quit to false, so only the EXIT press can set it here.
        Assert.False(Engine.quit);
        Run("press Confirm");
        Assert.True(Engine.quit);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LevelSelectOffersOnlyUnlockedRows()
    {
        // Nothing stored: LEVEL 1 is the only row, so moving up stays on it.
        Run("press Confirm", "key UpArrow");
        Assert.True(Menu.levelSelectPanel.activeSelf);
        Assert.Equal("LevelOneText", Lit(levelRows));
        // Highest level 25: rows 1, 10 and 20; up wraps to 20, down from there wraps past the locked 30 to 1.
        PlayerPrefs.SetInt("Highest Level", 25);
        // The reload gives the menu a fresh start with 25 stored.
        SceneManager.LoadScene("MenuScene");
        Run("press Confirm", "key UpArrow");
        Assert.Equal("LevelTwentyText", Lit(levelRows));
        Run("key DownArrow");
        Assert.Equal("LevelOneText", Lit(levelRows));
        Run("press Confirm", "wait 0.5");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameManager.GetComponent<SpawnEnemy>().levelNumber);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LevelSelectStartsGameAtChosenLevel()
    {
        PlayerPrefs.SetInt("Highest Level", 40);
        Run("press Confirm", "key UpArrow");
        Assert.Equal("LevelFourtyText", Lit(levelRows));
        Run("press Confirm", "wait 0.5");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("SmallExplosion", Engine.sounds);
        // Play resets startingLevel to 1, so 40 here can only come from the chosen row.
        Assert.Equal(40, CrossData.startingLevel);
        Assert.Equal(40, GameManager.GetComponent<SpawnEnemy>().levelNumber);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void HowToPlayPagesThroughAndCloses()
    {
        // Two downs from START reach HOW TO PLAY.
        Run("key DownArrow", "key DownArrow", "press Confirm");
        GameObject panel = Menu.howToPlayPanel;
        Assert.True(panel.activeSelf);
        // The first Confirm inside the panel shows the first page; five more reach the last page,
        // and one more closes the panel and blanks its text.
        Run("press Confirm");
        Assert.Equal("THE STORY!", Find<Text>("HowToPlayTitle").text);
        Run("press Confirm", "press Confirm", "press Confirm", "press Confirm", "press Confirm");
        Assert.Contains("GOOD LUCK", Find<Text>("HowToPlayMain").text);
        Run("press Confirm");
        Assert.False(panel.activeSelf);
        Assert.Equal("", panel.GetComponent<CycleHowToPlay>().mainText.text);
        // The presses inside the panel did not act on the menu (back on START, which would open the level select).
        Assert.False(Menu.levelSelectPanel.activeSelf);
        // Cancel closes it too.
        Run("key DownArrow", "key DownArrow", "press Confirm", "press Confirm", "press Cancel");
        Assert.False(panel.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void CreditsShowAndClose()
    {
        // Up from START wraps to EXIT, and a second up reaches CREDITS.
        Run("key UpArrow", "key UpArrow", "press Confirm");
        GameObject panel = Menu.creditsPanel;
        Assert.True(panel.activeSelf);
        Run("press Confirm");
        Assert.Contains("GAME DESIGN", Find<Text>("CreditsMain").text);
        Run("press Confirm");
        Assert.False(panel.activeSelf);
        Assert.False(Menu.levelSelectPanel.activeSelf);
        // Escape closes the credits just as Confirm does.
        Run("key UpArrow", "key UpArrow", "press Confirm", "key Escape");
        Assert.False(panel.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LeaderboardsBrowseGlobalFriendsAndOwnEntry()
    {
        SteamUserStats.leaderboards["HIGH_SCORES"] = new List<LeaderboardRow>
        {
            new LeaderboardRow { user = new CSteamID(2), name = "Ann", score = 100 },
            new LeaderboardRow { user = SteamUser.GetSteamID(), name = "Player", score = 500 },
            new LeaderboardRow { user = new CSteamID(3), name = "Bob", score = 900 },
        };
        // The leaderboards open by a click, not by a menu row, and show a waiting text until the
        // first Confirm.
        Run("click Leaderboards");
        GameObject panel = Menu.leaderboardsPanel;
        Assert.Equal("Please wait...", Find<Text>("ScoreTable").text);
        // Global view: the rows come back sorted by score, highest first, whatever order they were
        // stored in.
        Run("press Confirm");
        Assert.Equal("Entry 1 : Bob - 900\nEntry 2 : Player - 500\nEntry 3 : Ann - 100\n", Find<Text>("ScoreTable").text);
        // Friends view: only the user's own row is listed, ranked 1.
        Run("key DownArrow");
        Assert.Equal("Entry 1 : Player - 500\n", Find<Text>("ScoreTable").text);
        // Own entry: the user's row with its global rank of 2.
        Run("key DownArrow");
        Assert.Equal("Entry 2 : Player - 500\n", Find<Text>("ScoreTable").text);
        // A fourth view is empty, and Confirm then closes the panel.
        Run("key DownArrow");
        Assert.Equal("", Find<Text>("ScoreTable").text);
        Run("press Confirm");
        Assert.False(panel.activeSelf);
        Assert.False(Menu.levelSelectPanel.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void VolumesAreStoredAndAppliedInTheGame()
    {
        // A first run: the menu music plays on, at the default volume.
        Run("wait 2");
        // The menu music's AudioSource lives on OptionsManager; 0.4 is what it plays at with no
        // Music Volume stored in the fresh prefs file.
        AudioSource menuMusic = Find<AudioSource>("OptionsManager");
        Assert.True(menuMusic.isPlaying);
        Assert.Equal(0.4f, menuMusic.volume);
        OpenOptions();
        // Each slider writes its value to PlayerPrefs and to CrossData at once.
        Run("slider SoundVolumeSlider 0.3", "slider MusicVolumeSlider 0.8");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Sound Volume"));
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("Music Volume"));
        Assert.Equal(0.3f, CrossData.soundVolume);
        Assert.Equal(0.8f, CrossData.musicVolume);
        // Escape closes the options; the close button also applies the music volume to the menu's music.
        Run("key Escape");
        Assert.False(Menu.optionsPanel.activeSelf);
        OpenOptions();
        Run("click CloseOptionsButton");
        Assert.False(Menu.optionsPanel.activeSelf);
        Assert.Equal(0.8f, Find<AudioSource>("OptionsManager").volume);
        // A source with no clip (one kept for one-shot sounds) takes the sound volume too.
        GameObject oneShots = new GameObject("OneShots");
        AudioSource noClip = oneShots.AddComponent<AudioSource>();
        oneShots.AddComponent<AdjustSoundVolume>();
        Run("wait 0.02");
        Assert.Equal(0.3f, noClip.volume);
        // In the game, both music tracks take the music volume and every source on the audio
        // manager takes the sound volume.
        StartGame();
        MusicManager music = GameManager.GetComponent<MusicManager>();
        Assert.Equal(0.8f, music.trackOne.volume);
        Assert.Equal(0.8f, music.trackTwo.volume);
        Assert.All(AudioManager.GetComponents<AudioSource>(), s => Assert.Equal(0.3f, s.volume));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void FartSoundsOffPlayExplosionsInstead()
    {
        OpenOptions();
        // The toggle is stored as the int 0 under "Farts On".
        Run("toggle FartSoundsToggle off");
        Assert.False(CrossData.fartsOn);
        Assert.Equal(0, PlayerPrefs.GetInt("Farts On"));
        Run("key Escape");
        StartGame();
        Engine.sounds.Clear();
        Run("press Explode", "wait 0.2");
        // Matched by prefix, so any clip whose name begins PlayerExplosionSound passes.
        Assert.Contains(Engine.sounds, s => s.StartsWith("PlayerExplosionSound"));
        Assert.DoesNotContain(Engine.sounds, s => s.Contains("Fart"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void StretchFillToggleReachesTheGameCamera()
    {
        // Play sets stretchOn true, so its reading false after the options open shows the stored 0
        // has been read by then.
        PlayerPrefs.SetInt("Stretch On", 0);
        OpenOptions();
        Assert.False(CrossData.stretchOn);
        Run("toggle StretchFillToggle on");
        Assert.True(CrossData.stretchOn);
        Assert.Equal(1, PlayerPrefs.GetInt("Stretch On"));
        Run("key Escape");
        StartGame();
        Assert.True(Find<PixelPerfectCamera>("Main Camera").stretchFill);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ControlsOpenAndRebindAKey()
    {
        OpenOptions();
        Run("click ControlsButton");
        Assert.True(Find<ControlMapper>("ControlMapper").panel.activeSelf);
        // W is the default binding for moving up.
        Assert.Equal("W", Find<Text>("MoveUpButton").text);
        // Clicking the button and then pressing a key rebinds it; the key's KeyCode name is stored
        // under "MoveUp".
        Run("click MoveUpButton", "key UpArrow", "wait 0.1");
        Assert.Equal("UpArrow", Find<Text>("MoveUpButton").text);
        Assert.Equal("UpArrow", PlayerPrefs.GetString("MoveUp"));
        Run("click CloseControlsButton");
        Assert.False(Find<ControlMapper>("ControlMapper").panel.activeSelf);
        // The next menu load reads the binding back.
        SceneManager.LoadScene("MenuScene");
        OpenOptions();
        // ControlManager on OptionsManager holds the binding as a KeyCode.
        Assert.Equal(KeyCode.UpArrow, Find<ControlManager>("OptionsManager").moveUp);
        Assert.Equal("UpArrow", Find<Text>("MoveUpButton").text);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void MenuDressingTitleExplosionsAndHighScore()
    {
        PlayerPrefs.SetFloat("High Score", 1234);
        Run("wait 1");
        Assert.Equal("HIGH SCORE: 1234", Find<Text>("HighScoreLabel").text);
        // After 1 s the title stands at about 60 degrees, within half a degree.
        Assert.InRange(GameObject.Find("Title").transform.eulerAngles.z, 59.5f, 60.5f);
        // The title picks one of two logos each time the menu loads.
        var logos = new HashSet<string> { Find<SpriteRenderer>("Title").sprite.name };
        // Play seeds Random with 7, so eleven loads give the same pair of logos on each run.
        for (int i = 0; i < 10; i++)
        {
            SceneManager.LoadScene("MenuScene");
            Run("wait 0.02");
            logos.Add(Find<SpriteRenderer>("Title").sprite.name);
        }
        Assert.Equal(new HashSet<string> { "TitleLogo1", "TitleLogo2" }, logos);
        // The first burst comes after 2 s, grows, then fades and is removed.
        Run("wait 2.1");
        GameObject boom = GameObject.Find("MenuExplosion(Clone)");
        Assert.NotNull(boom);
        float scale = boom.transform.localScale.x;
        Run("wait 0.3");
        Assert.True(boom.transform.localScale.x > scale);
        Run("wait 1.5");
        // Unity's overloaded equality makes a destroyed object compare equal to null.
        Assert.True(boom == null);
        Assert.Empty(Engine.exceptions);
    }
}

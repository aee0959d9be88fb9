/*
 * Builds the menu scene from code: camera, animated title, a menu-explosion prefab and its
 * spawner, a Canvas whose panels all start inactive, a Menu object carrying the main, level-select
 * and leaderboard menus, and an OptionsManager with volume, toggle, high-score and control-mapping
 * scripts. Local helpers make named objects under a parent, text labels, and buttons whose onClick
 * runs a given action, which the click command in Commands invokes. BuildSteamTest makes a
 * separate scene with a single object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using Rewired.UI.ControlMapper;

// MenuScene in code: the objects, components and wired fields that the menu scripts read.
public static class MenuScene
{
    /// <summary>
    /// Twelve rebindable actions, four moves and eight shot directions; each name becomes a button
    /// in the options panel and, with "Button" dropped and the first letter lowered, the action it
    /// rebinds.
    /// </summary>
    static readonly string[] keyButtons = { "MoveUpButton", "MoveRightButton", "MoveDownButton", "MoveLeftButton",
        "ShootUpButton", "ShootUpRightButton", "ShootRightButton", "ShootDownRightButton",
        "ShootDownButton", "ShootDownLeftButton", "ShootLeftButton", "ShootUpLeftButton" };

    public static void Build()
    {
        // worldPositionStays false makes the child keep its local values under the parent, instead
        // of being moved to hold its world position.
        GameObject Make(string name, GameObject parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }
        // Panels start inactive, so their own scripts do not update and GameObject.Find, show and
        // click miss them and everything in them until something opens them.
        GameObject Panel(string name, GameObject parent)
        {
            GameObject go = Make(name, parent);
            go.SetActive(false);
            return go;
        }
        Text Label(string name, string text, GameObject parent)
        {
            Text t = Make(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }
        Text MakeButton(string name, string text, GameObject parent, Action onClick)
        {
            Text t = Label(name, text, parent);
            t.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
            return t;
        }

        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<PixelPerfectCamera>();
        // The camera's StretchFillManager is given the camera object it sits on.
        camera.AddComponent<StretchFillManager>().camera = camera;

        GameObject title = Make("Title");
        title.AddComponent<SpriteRenderer>();
        AlternateTitleSprite alternate = title.AddComponent<AlternateTitleSprite>();
        alternate.logo1 = new Sprite { name = "TitleLogo1" };
        alternate.logo2 = new Sprite { name = "TitleLogo2" };
        title.AddComponent<RotateTitleSprite>();

        GameObject explosion = Make("MenuExplosion");
        explosion.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "MenuExplosion" };
        explosion.AddComponent<ExpandMenuExplosion>();
        explosion.transform.localScale = Vector3.zero;
        Make("MenuExplosions").AddComponent<MenuExplosions>().explosion = Engine.Prefab(explosion);

        // Made before the panels: the panels' scripts update after the menu's, so a press that closes a panel does not also act on the menu.
        GameObject menu = Make("Menu");

        // AssignControls finds the options panel by its name among its children.
        GameObject canvas = Make("Canvas");
        AssignControls assign = canvas.AddComponent<AssignControls>();
        GameObject options = Panel("OptionsPanel", canvas);
        GameObject levelSelect = Panel("LevelSelectPanel", canvas);
        GameObject howToPlay = Panel("HowToPlayPanel", canvas);
        GameObject credits = Panel("CreditsPanel", canvas);
        GameObject leaderboards = Panel("LeaderboardsPanel", canvas);
        GameObject controls = Panel("ControlMapperPanel", canvas);

        // CycleHowToPlay and CycleCredits sit on their own panels, so they update only while those
        // panels are active; each also holds its panel in a field.
        CycleHowToPlay howToPlayPages = howToPlay.AddComponent<CycleHowToPlay>();
        howToPlayPages.howToPlayPanel = howToPlay;
        howToPlayPages.titleText = Label("HowToPlayTitle", "HOW TO PLAY!", howToPlay);
        howToPlayPages.mainText = Label("HowToPlayMain", "", howToPlay);
        CycleCredits creditsPages = credits.AddComponent<CycleCredits>();
        creditsPages.creditsPanel = credits;
        creditsPages.titleText = Label("CreditsTitle", "CREDITS!", credits);
        creditsPages.mainText = Label("CreditsMain", "", credits);

        // CycleMainMenu, CycleLevelSelect and CycleLeaderboardMenu share the Menu object, which is
        // never made inactive here, each holding the panel it works with.
        CycleMainMenu mainMenu = menu.AddComponent<CycleMainMenu>();
        mainMenu.optionsPanel = options;
        mainMenu.howToPlayPanel = howToPlay;
        mainMenu.creditsPanel = credits;
        mainMenu.levelSelectPanel = levelSelect;
        mainMenu.leaderboardsPanel = leaderboards;
        mainMenu.startText = Label("StartText", "START", canvas);
        mainMenu.optionsText = Label("OptionsText", "OPTIONS", canvas);
        mainMenu.howToPlayText = Label("HowToPlayText", "HOW TO PLAY", canvas);
        mainMenu.creditsText = Label("CreditsText", "CREDITS", canvas);
        mainMenu.exitText = Label("ExitText", "EXIT", canvas);
        // Of the main entries, only Leaderboards is a button; its click activates the leaderboards
        // panel directly.
        mainMenu.leaderboardsText = MakeButton("Leaderboards", "LEADERBOARDS", canvas, () => leaderboards.SetActive(true));

        CycleLevelSelect levels = menu.AddComponent<CycleLevelSelect>();
        levels.levelSelectPanel = levelSelect;
        levels.levelOneText = Label("LevelOneText", "LEVEL 1", levelSelect);
        levels.levelTenText = Label("LevelTenText", "LEVEL 10", levelSelect);
        levels.levelTwentyText = Label("LevelTwentyText", "LEVEL 20", levelSelect);
        levels.levelThirtyText = Label("LevelThirtyText", "LEVEL 30", levelSelect);
        levels.levelFourtyText = Label("LevelFourtyText", "LEVEL 40", levelSelect);

        CycleLeaderboardMenu boards = menu.AddComponent<CycleLeaderboardMenu>();
        boards.leaderboardsPanel = leaderboards;
        boards.globalText = Label("GlobalText", "GLOBAL", leaderboards);
        boards.friendsText = Label("FriendsText", "FRIENDS", leaderboards);
        boards.youText = Label("YouText", "YOU", leaderboards);
        boards.closeText = Label("CloseText", "CLOSE", leaderboards);
        // scoreTable takes the label's GameObject, not the Text.
        boards.scoreTable = Label("ScoreTable", "", leaderboards).gameObject;

        GameObject manager = Make("OptionsManager");
        manager.AddComponent<ControlManager>();
        manager.AddComponent<HighScoreManager>().highscoreLabel = Label("HighScoreLabel", "", canvas);
        // The menu music, looped; Unity plays it on awake.
        AudioSource music = manager.AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "MenuMusic" };
        music.loop = true;
        music.Play();
        // VolumeManager first, so a first run's default volumes are stored before the two below read them;
        // AdjustSoundVolume before AdjustMusicVolume, so that one sets the music's volume after it.
        VolumeManager volumes = manager.AddComponent<VolumeManager>();
        manager.AddComponent<AdjustSoundVolume>();
        manager.AddComponent<AdjustMusicVolume>().music = music;
        ButtonFuctions buttons = manager.AddComponent<ButtonFuctions>();
        buttons.optionsPanel = options;
        manager.AddComponent<OptionsPanelManagement>().optionsPanel = options;

        volumes.soundVolSlider = Make("SoundVolumeSlider", options);
        // The listeners ignore the new value and call the manager, so setting value, as the slider
        // command does, applies the volume; the slider objects are also VolumeManager's fields.
        volumes.soundVolSlider.AddComponent<Slider>().onValueChanged.AddListener(v => volumes.adjustSoundVolume());
        volumes.musicVolSlider = Make("MusicVolumeSlider", options);
        volumes.musicVolSlider.AddComponent<Slider>().onValueChanged.AddListener(v => volumes.adjustMusicVolume());
        // Both toggles sit in the options panel and are handed straight to their scripts.
        manager.AddComponent<ToggleFartSounds>().fartsToggle = Make("FartSoundsToggle", options).AddComponent<Toggle>();
        manager.AddComponent<ToggleStretchFill>().stretchToggle = Make("StretchFillToggle", options).AddComponent<Toggle>();
        MakeButton("CloseOptionsButton", "CLOSE", options, buttons.CloseOptionsPanel);

        OpenControlOptions controlOptions = manager.AddComponent<OpenControlOptions>();
        // The ControlMapper sits on its own object directly under the canvas, not inside
        // ControlMapperPanel; its panel field points at that panel, which holds the title and
        // close button.
        controlOptions.controlsPanel = Make("ControlMapper", canvas).AddComponent<ControlMapper>();
        controlOptions.controlsPanel.panel = controls;
        Label("ControlsTitle", "CONTROLS", controls);
        MakeButton("CloseControlsButton", "CLOSE", controls, controlOptions.deactivateControlOptions);
        MakeButton("ControlsButton", "CONTROLS", options, controlOptions.activateControlOptions);
        foreach (string name in keyButtons)
        {
            // "MoveUpButton" rebinds "moveUp"; AssignControls writes the key's name on the button.
            string keyName = char.ToLower(name[0]) + name.Substring(1, name.Length - 7);
            Text text = Label(name, "", options);
            // text and keyName are declared inside the loop, so each lambda keeps its own; a click
            // first passes the button's label to AssignControls, then starts the rebinding for
            // that action.
            text.gameObject.AddComponent<Button>().onClick.AddListener(() => { assign.SendText(text); assign.StartAssignment(keyName); });
        }
    }

    // The Steam leaderboard test, a scene of its own: uploads its fixed score five seconds after it starts.
    public static void BuildSteamTest()
    {
        new GameObject("SteamTest").AddComponent<test>();
    }
}

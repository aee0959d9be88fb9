/*
 * Runs the game-over menu. Once LiveManager.gameOver is set, it saves a beaten high score to
 * PlayerPrefs and waits three seconds. It then shows RESTART and EXIT, plus SUBMIT SCORE when the
 * run beat the high score cached at Start. Each frame, keyboard and Rewired input move a 1-based
 * menuIndex with wrap-around, ChangeTextColour pulses the alpha of the selected entry, and
 * executeMenuSelection loads a scene or, for entry 3, goes through UpdateScore to the Steam
 * leaderboard. LiveManager, PointsManager and SpawnEnemy are all read through GetComponent, so
 * they must sit on this same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EasySteamLeaderboard;
using Rewired;

public class GameOverManagment : MonoBehaviour
{
    public Text restartText;
    public Text pauseText;
    public Text exitText;
    public Text submitText;
    public Text submittingText;
    public Text highscoreText;
    /// <summary>
    /// Entries are 1 restart, 2 exit and 3 submit score. Entry 3 is reachable only when a new high
    /// score raises the cap from maxMenuIndex to maxMenuIndexNewHighScore.
    /// </summary>
    int menuIndex = 1;
    int minMenuIndex = 1;
    int maxMenuIndex = 2;
    int maxMenuIndexNewHighScore = 3;
    /// <summary>
    /// This counts down only while gameOver is set, and nothing here resets it.
    /// </summary>
    float menuTimer = 3f;
    /// <summary>
    /// Holds the previous frame's vertical axis value, so a held stick moves the selection once
    /// rather than on every frame.
    /// </summary>
    float lastJoystickMovement;
    int currentUserScore = 0;
    float lastHighScore;
    bool newHighScore = false;
    public int playerId = 0;
    Rewired.Player player;
    /// <summary>
    /// Unselected entries go back to this opaque pink; tempColor is the copy whose alpha pulses.
    /// </summary>
    Color fullColor = new Color32(255, 171, 249, 255);
    Color tempColor;
    /// <summary>
    /// Measured in alpha units per real second. At 2.5, a sweep from 1 down to 0.5 takes about 0.2
    /// seconds.
    /// </summary>
    float alphaChangeSpeed = 2.5f;
    bool alphaGoingUp = false;
    void Start()
    {
        ResetTextColor();
        // Cached once, so the comparisons below keep using the score from before this run. If they
        // read CrossData after the save further down, a new record would stop counting as new.
        lastHighScore = CrossData.lastHighScore;
        // This Rewired player's Move Vertical axis and buttons drive the menu alongside the
        // keyboard.
        player = ReInput.players.GetPlayer(playerId);
    }

    void Update()
    {
        //Manage Text:
        if (GetComponent<LiveManager>().gameOver && GetComponent<PointsManager>().totalPoints > lastHighScore)
        {
            // Runs on every game-over frame in which the total beats the cached score, so the same
            // value is written repeatedly. CrossData is then refreshed from what was just stored.
            PlayerPrefs.SetFloat("High Score", GetComponent<PointsManager>().totalPoints);
            CrossData.lastHighScore = PlayerPrefs.GetFloat("High Score"); //update highscore
        }

        if (menuTimer > 0 && GetComponent<LiveManager>().gameOver)
        {
            menuTimer -= Time.deltaTime;
        }
        // The high-score line is decided only after the delay ends. newHighScore then picks which
        // of the two input branches below runs.
        if (GetComponent<LiveManager>().gameOver && menuTimer <= 0) //CONTROL EFFECT WITH menuTimer
        {
            if (GetComponent<PointsManager>().totalPoints > lastHighScore)
            {
                highscoreText.text = "NEW HIGH SCORE!";
                newHighScore = true;
            }
            else
            {
                highscoreText.text = "HIGH SCORE: " + PlayerPrefs.GetFloat("High Score");
                newHighScore = false;
            }
        }
        

        //Keyboard Controls:
        if (GetComponent<LiveManager>().gameOver && menuTimer <= 0 && !newHighScore)
        {
            bool jumpUp = (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W));
            bool jumpDown = (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S));

            bool jumpUpJoyStick = false;
            bool jumpDownJoyStick = false;

            // A stick move counts only on the frame the axis first equals exactly 1, or -1 in the
            // next test. For example, if the stick is held at 1 for three frames, only the first
            // frame sees lastJoystickMovement != 1. Partial tilts never register.
            if (player.GetAxis("Move Vertical") == 1f && lastJoystickMovement != 1f)
            {
                jumpUpJoyStick = true;
            }
            else if (player.GetAxis("Move Vertical") != 1f)
            {
                jumpUpJoyStick = false;
            }

            if (player.GetAxis("Move Vertical") == -1f && lastJoystickMovement != -1f)
            {
                jumpDownJoyStick = true;
            }
            else if (player.GetAxis("Move Vertical") != -1f)
            {
                jumpDownJoyStick = false;
            }

            lastJoystickMovement = player.GetAxis("Move Vertical");

            // At level 51, the value LiveManager also treats as ending the game, the pause text is
            // left unchanged.
            if (GetComponent<SpawnEnemy>().levelNumber != 51)
            {
                pauseText.text = "LEVEL " + GetComponent<SpawnEnemy>().levelNumber;
            }

            restartText.text = "RESTART";
            exitText.text = "EXIT";

            //Menu Graphics
            ChangeTextColour();

            //Menu Functionality
            executeMenuSelection();

            // The selection is confirmed before the index moves, so a confirm and a move in the
            // same frame act on the old entry. The index wraps at both ends: with a maximum of 2,
            // down from 2 gives 1 and up from 1 gives 2.
            if (jumpDown || jumpUp || jumpUpJoyStick || jumpDownJoyStick)
            {
                if ((jumpDown || jumpDownJoyStick) && menuIndex < maxMenuIndex)
                {
                    menuIndex += 1;
                }
                else if ((jumpDown || jumpDownJoyStick) && menuIndex >= maxMenuIndex)
                {
                    menuIndex = minMenuIndex;
                }
                else if ((jumpUp || jumpUpJoyStick) && menuIndex > minMenuIndex)
                {
                    menuIndex -= 1;
                }
                else if ((jumpUp || jumpUpJoyStick) && menuIndex <= minMenuIndex)
                {
                    menuIndex = maxMenuIndex;
                }
                // Restoring full colour and starting the fade downward keeps the entry that was
                // just left from staying half-transparent.
                ResetTextColor();
                alphaGoingUp = false;
            }
        }
        else if (GetComponent<LiveManager>().gameOver && menuTimer <= 0 && newHighScore)//NEW HIGH SCORE
        {
            // Handles input the same way as the branch above, but the menu has three entries and
            // also shows SUBMIT SCORE.
            bool jumpUp = (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W));
            bool jumpDown = (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S));

            bool jumpUpJoyStick = false;
            bool jumpDownJoyStick = false;

            if (player.GetAxis("Move Vertical") == 1f && lastJoystickMovement != 1f)
            {
                jumpUpJoyStick = true;
            }
            else if (player.GetAxis("Move Vertical") != 1f)
            {
                jumpUpJoyStick = false;
            }

            if (player.GetAxis("Move Vertical") == -1f && lastJoystickMovement != -1f)
            {
                jumpDownJoyStick = true;
            }
            else if (player.GetAxis("Move Vertical") != -1f)
            {
                jumpDownJoyStick = false;
            }

            lastJoystickMovement = player.GetAxis("Move Vertical");

            if (GetComponent<SpawnEnemy>().levelNumber != 51)
            {
                pauseText.text = "LEVEL " + GetComponent<SpawnEnemy>().levelNumber;
            }

            restartText.text = "RESTART";
            exitText.text = "EXIT";
            submitText.text = "SUBMIT SCORE";

            //Menu Graphics
            ChangeTextColour();

            //Menu Functionality
            executeMenuSelection();

            if (jumpDown || jumpUp || jumpUpJoyStick || jumpDownJoyStick)
            {
                // Here the wrap uses 3, so up from 1 lands on the submit entry.
                if ((jumpDown || jumpDownJoyStick) && menuIndex < maxMenuIndexNewHighScore)
                {
                    menuIndex += 1;
                }
                else if ((jumpDown || jumpDownJoyStick) && menuIndex >= maxMenuIndexNewHighScore)
                {
                    menuIndex = minMenuIndex;
                }
                else if ((jumpUp || jumpUpJoyStick) && menuIndex > minMenuIndex)
                {
                    menuIndex -= 1;
                }
                else if ((jumpUp || jumpUpJoyStick) && menuIndex <= minMenuIndex)
                {
                    menuIndex = maxMenuIndexNewHighScore;
                }
                ResetTextColor();
                alphaGoingUp = false;
            }
        }
    }

    /// <summary>
    /// Also called at Start, so every entry begins opaque and the pulse restarts from alpha 1.
    /// </summary>
    private void ResetTextColor()
    {
        restartText.GetComponent<Text>().color = fullColor;
        exitText.GetComponent<Text>().color = fullColor;
        submitText.GetComponent<Text>().color = fullColor;
        tempColor = fullColor;
    }

    /// <summary>
    /// Alpha bounces between about 0.5 and 1: it rises once it falls to 0.5 or below and falls once
    /// it reaches 1. Unscaled delta time keeps the pulse moving whatever Time.timeScale is.
    /// </summary>
    private void ChangeTextColour()
    {
        if (tempColor.a <= 0.5f)
        {
            alphaGoingUp = true;
        }
        else if (tempColor.a >= 1)
        {
            alphaGoingUp = false;
        }

        if (alphaGoingUp)
        {
            tempColor.a += alphaChangeSpeed * (Time.unscaledDeltaTime);
        }
        else
        {
            tempColor.a -= alphaChangeSpeed * (Time.unscaledDeltaTime);
        }

        // Only the selected entry receives tempColor. The others keep the colour last set by
        // ResetTextColor.
        if (menuIndex == 1)
        {
            restartText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 2)
        {
            exitText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 3)
        {
            submitText.GetComponent<Text>().color = tempColor;
        }
    }

    private void executeMenuSelection()
    {
        // Confirming works from any of the listed keys or from Rewired's Explode, Slow Time or
        // Confirm buttons.
        bool pressEnter = (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.RightShift) || player.GetButtonDown("Explode") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Confirm"));

        if (pressEnter && menuIndex == 1)
        {
            SceneManager.LoadScene("GameScene");
        }
        else if (pressEnter && menuIndex == 2)
        {
            SceneManager.LoadScene("MenuScene");
        }
        else if (pressEnter && menuIndex == 3)
        {
            UpdateScore();
        }
    } //executeMenuSelection
    /// <summary>
    /// Works asynchronously: the fetch result arrives in a callback, and any upload reports back
    /// through a second callback that writes submittingText. Each confirm on entry 3 starts a new
    /// fetch.
    /// </summary>
    private void UpdateScore()
    {
        ESL_Leaderboard.LeaderboardEntry.EntryType entryType = ESL_Leaderboard.LeaderboardEntry.EntryType.GlobalAroundUser;

        RFG_ESL_Singleton<EasySteamLeaderboards>.Instance.GetLeaderboard("HIGH_SCORES", (ESL_Leaderboard result) => {
            if (result.resultCode == ESL_ResultCode.Success)
            {
                if (result.SteamUserEntry != null)//It found an entry on the target leadeboard with the local user id
                {
                    // If the stored score string is not an integer, TryParse sets currentUserScore
                    // to 0, so any positive total is uploaded.
                    int.TryParse(result.SteamUserEntry.Score, out currentUserScore);
                }
                else //the current Steam user has no entry on the leaderboard. We do nothing basically
                {
                    currentUserScore = 0;
                }

                //We only update the leaderboard if it's a brand new entry or if the score is higher than the one recorded on the leaderboard
                if (GetComponent<PointsManager>().totalPoints > currentUserScore)
                {
                    // When the total does not exceed the stored score, nothing is uploaded and
                    // submittingText stays as it was.
                    RFG_ESL_Singleton<EasySteamLeaderboards>.Instance.UploadScoreToLeaderboard("HIGH_SCORES", GetComponent<PointsManager>().totalPoints, (ESL_UploadResult result2) => {
                        if (result2.resultCode == ESL_ResultCode.Success)
                            submittingText.text = "Score submitted!";
                        else
                            submittingText.text = "Failed to submit. Error code: " + result2.resultCode;
                    });
                }
                
            }
            else
            {
                submittingText.text = "Failed to submit. Error code: " + result.resultCode;
                Debug.Log("Failed fetching: " + result.resultCode);
            }
        }, entryType, 100);

    }
}

/*
 * Drives a four-row leaderboard panel from keyboard or controller. Update moves a wrapping
 * selection over the global, friends, own-entry and close rows, and each move immediately calls
 * executeMenuSelection, which requests the HIGH_SCORES board and fills scoreTable from an
 * asynchronous callback. The selected row pulses its alpha through ChangeTextColour, while
 * ResetTextColor returns every row to full colour, so a move must reset before the index changes.
 * Input is read only while the panel is active and the CycleLevelSelect on the same GameObject
 * reports no started game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class CycleLeaderboardMenu : MonoBehaviour
{
    /// <summary>
    /// Selected row, 1 to 4: 1 global, 2 friends, 3 own entry, 4 close. The fetch callbacks compare
    /// against it, so renumbering rows means changing every guard in executeMenuSelection.
    /// </summary>
    private int menuIndex = 1;
    private int minMenuIndex = 1;
    private int maxMenuIndex = 4;
    /// <summary>
    /// Converted from bytes to a Color, so alpha 255 becomes 1; ResetTextColor relies on this to
    /// restart the pulse from fully opaque.
    /// </summary>
    private Color fullColor = new Color32(231, 164, 223, 255);
    /// <summary>
    /// Alpha units per second. At 60 frames per second each step is about 0.042, so one sweep
    /// between 1 and 0.5 takes about 0.2 seconds.
    /// </summary>
    private float alphaChangeSpeed = 2.5f;

    public GameObject leaderboardsPanel;
    public Text globalText;
    public Text friendsText;
    public Text youText;
    public Text closeText;

    public bool panelActive = false;
    private bool gameStarted = false;
    /// <summary>
    /// Axis value from the previous frame; comparing against it turns a held stick into a single
    /// step.
    /// </summary>
    private float lastJoystickMovement;

    private int currentUserScore;
    private string currentScoresString;

    public GameObject scoreTable;

    //Rewired
    public int playerId = 0;
    private Player player;

    //Controller support
    private Color tempColor;
    private bool alphaGoingUp;

    // Use this for initialization
    void Start()
    {
        ResetTextColor();
        player = ReInput.players.GetPlayer(playerId);
        scoreTable.GetComponent<Text>().text = "Please wait...";
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the flag from the CycleLevelSelect on this same GameObject, so once a level is
        // launched this panel stops reacting to input.
        if (!GetComponent<CycleLevelSelect>().gameStarted && leaderboardsPanel.activeSelf)
        {
            ChangeTextColour();

            bool up = Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W);
            bool down = Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S);

            bool controllerMovingUp = false;
            bool controllerMovingDown = false;

            if (player != null)
            {
                // A step fires only on the frame the axis first reads exactly 1. Example: readings
                // 0.3, 1, 1, 1 give one step on the second frame, and a partial tilt that never
                // reaches 1 gives none.
                if (player.GetAxis("Move Vertical") == 1 && lastJoystickMovement != 1)
                {
                    controllerMovingUp = true;
                }
                else if (player.GetAxis("Move Vertical") != 1)
                {
                    controllerMovingUp = false;
                }

                if (player.GetAxis("Move Vertical") == -1 && lastJoystickMovement != -1)
                {
                    controllerMovingDown = true;
                }
                else if (player.GetAxis("Move Vertical") != -1)
                {
                    controllerMovingDown = false;
                }

                lastJoystickMovement = player.GetAxis("Move Vertical");
            }



            // && binds tighter than ||, so only the controller-down term is tested against
            // panelActive here; the inner check is what blocks movement in every direction.
            if (down || up || controllerMovingUp || controllerMovingDown && !panelActive)
            {
                // Clears the pulse from the row being left before menuIndex changes, otherwise
                // that row would keep a partly faded alpha.
                ResetTextColor();

                if (!panelActive)
                {
                    // Wraps at both ends. Example: down on row 4 returns to row 1 and up on row 1
                    // goes to row 4; down is checked first, so pressing both moves down.
                    if ((down || controllerMovingDown) && menuIndex < maxMenuIndex)
                    {
                        menuIndex += 1;
                    }
                    else if ((down || controllerMovingDown) && menuIndex >= maxMenuIndex)
                    {
                        menuIndex = minMenuIndex;
                    }

                    else if ((up || controllerMovingUp) && menuIndex > minMenuIndex)
                    {
                        menuIndex -= 1;
                    }
                    else if ((up || controllerMovingUp) && menuIndex <= minMenuIndex)
                    {
                        menuIndex = maxMenuIndex;
                    }

                    // The close row has no board, so the table is blanked; the other rows show the
                    // wait text until their callback replaces it.
                    if(menuIndex == maxMenuIndex)
                    {
                        scoreTable.GetComponent<Text>().text = "";
                    }
                    else
                    {
                        scoreTable.GetComponent<Text>().text = "Please wait...";
                    }

                    // Navigation alone triggers a fetch for rows 1 to 3, while row 4 needs a
                    // confirm press because executeMenuSelection rechecks the buttons.
                    executeMenuSelection();
                    ChangeTextColour();
                }

            }
            // A confirm press re-runs the selection: a fresh fetch on rows 1 to 3, or closing the
            // panel on row 4. This comes after navigation, so a move and a confirm in the same
            // frame call executeMenuSelection twice.
            if (player.GetButtonDown("Confirm") || player.GetButtonDown("Pause") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Explode"))
            {
                executeMenuSelection();
            }
            // Cancel resets to the first row, its colours and the wait text, so reopening the panel
            // starts from the global board.
            if (player.GetButtonDown("Cancel"))
            {
                ResetTextColor();
                menuIndex = 1;
                scoreTable.GetComponent<Text>().text = "Please wait...";
                leaderboardsPanel.SetActive(false);
            }
        }
    }

    private void ResetTextColor()
    {
        // Every row returns to full colour; only the selected row is later overwritten by
        // ChangeTextColour.
        globalText.GetComponent<Text>().color = fullColor;
        friendsText.GetComponent<Text>().color = fullColor;
        youText.GetComponent<Text>().color = fullColor;
        closeText.GetComponent<Text>().color = fullColor;

        // Restarting tempColor at alpha 1 makes the next pulse begin by fading down from opaque.
        tempColor = fullColor;
    }

    private void ChangeTextColour()
    {
        // The direction flips only after alpha has crossed a bound, so alpha can overshoot by one
        // frame's step, for example to 0.49 or 1.02.
        if (tempColor.a <= .5f)
        {
            alphaGoingUp = true;
        }
        else if (tempColor.a >= 1f)
        {
            alphaGoingUp = false;
        }

        if (alphaGoingUp)
        {
            tempColor.a += alphaChangeSpeed * Time.deltaTime;
        }
        else
        {
            tempColor.a -= alphaChangeSpeed * Time.deltaTime;
        }

        // Only the selected row receives the pulsing colour; an index outside 1 to 4 colours
        // nothing.
        if (menuIndex == 1)
        {
            globalText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 2)
        {
            friendsText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 3)
        {
            youText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 4)
        {
            closeText.GetComponent<Text>().color = tempColor;
        }
    }

    private void executeMenuSelection()
    {
        if (!panelActive)
        {
            // True only on a frame where one of the four buttons went down. When this is reached
            // from navigation without such a press, it is false, which is why row 4 does not close
            // on a mere move.
            bool enter = (player.GetButtonDown("Confirm") || player.GetButtonDown("Pause") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Explode")) && !panelActive;
            if (menuIndex == 1) //Display global leaderboard entries
            {
                ChangeTextColour();

                // The callback runs when the fetch finishes; a slow reply that comes after the
                // player has moved to another row is dropped.
                RFG_ESL_Singleton<EasySteamLeaderboard.EasySteamLeaderboards>.Instance.GetLeaderboard(
                    "HIGH_SCORES",
                    new System.Action<EasySteamLeaderboard.ESL_Leaderboard>(
                    (result) =>
                    {
                        if (menuIndex != 1) return;
                        // Check success
                        if (result.resultCode == EasySteamLeaderboard.ESL_ResultCode.Success)
                        {
                            scoreTable.GetComponent<Text>().text = "Please wait...";
                            // Starting from null works with +=, since C# concatenation treats null
                            // as empty; if the list has no entries the string stays null.
                            currentScoresString = null;
                            //Show scores
                            for (int i = 0; i < result.GlobalEntries.Count; i++)
                            {
                                // The number is the position in the returned list plus one, not
                                // the board rank. Example: the third element prints as Entry 3.
                                currentScoresString += "Entry " + (i + 1) + " : " + result.GlobalEntries[i].PlayerName + " - " +
                                    result.GlobalEntries[i].Score + "\n";
                            }

                            scoreTable.GetComponent<Text>().text = currentScoresString;

                        }
                        else
                        {
                            // The result code is written into the table, so a failure shows on
                            // screen as well as in the log.
                            scoreTable.GetComponent<Text>().text = "Failed to fetch scores. Error code: " + result.resultCode;
                            Debug.Log("Failed fetching: " + result.resultCode);
                        }
                    }), // Func
                    1, 100); // start/end index

                ChangeTextColour();
            }
            else if (menuIndex == 2) //Display friends leaderboard entries
            {
                ChangeTextColour();

                RFG_ESL_Singleton<EasySteamLeaderboard.EasySteamLeaderboards>.Instance.GetLeaderboard(
                "HIGH_SCORES",
                new System.Action<EasySteamLeaderboard.ESL_Leaderboard>(
                (result) =>
                        {
                            if (menuIndex != 2) return;
                            // Check success
                            if (result.resultCode == EasySteamLeaderboard.ESL_ResultCode.Success)
                            {
                                scoreTable.GetComponent<Text>().text = "Please wait...";
                                currentScoresString = null;

                                //Show scores
                                for (int i = 0; i < result.FriendsEntries.Count; i++)
                                {
                                    // Reads FriendsEntries from the same board request; only the
                                    // list used differs from row 1.
                                    currentScoresString += "Entry " + (i + 1) + " : " + result.FriendsEntries[i].PlayerName + " - " +
                                        result.FriendsEntries[i].Score + "\n";
                                }

                                scoreTable.GetComponent<Text>().text = currentScoresString;

                            }
                            else
                            {
                                scoreTable.GetComponent<Text>().text = "Failed to fetch scores. Error code: " + result.resultCode;
                                Debug.Log("Failed fetching: " + result.resultCode);
                            }
                        }), // Func
                1, 100); // start/end index

                ChangeTextColour();
            }
            else if (menuIndex == 3) //Displays the scores of the current user
            {
                ChangeTextColour();

                RFG_ESL_Singleton<EasySteamLeaderboard.EasySteamLeaderboards>.Instance.GetLeaderboard(
                "HIGH_SCORES",
                new System.Action<EasySteamLeaderboard.ESL_Leaderboard>(
                (result) =>
                        {
                            if (menuIndex != 3) return;
                            scoreTable.GetComponent<Text>().text = "Please wait...";
                            currentScoresString = null;

                            // Check success
                            if (result.resultCode == EasySteamLeaderboard.ESL_ResultCode.Success)
                            {
                                // A player without an entry on the board gets a message instead of
                                // a line.
                                if(result.SteamUserEntry != null)
                                {
                                    // TryParse leaves currentUserScore at 0 when Score is not a
                                    // whole number.
                                    int.TryParse(result.SteamUserEntry.Score, out currentUserScore);

                                    // Here the number printed is GlobalRank, the player's place on
                                    // the board, not a list position.
                                    currentScoresString += "Entry " + result.SteamUserEntry.GlobalRank + " : " + result.SteamUserEntry.PlayerName + " - " + result.SteamUserEntry.Score + "\n";

                                    scoreTable.GetComponent<Text>().text = currentScoresString;
                                }
                                else
                                {
                                    scoreTable.GetComponent<Text>().text = "No entry found!";
                                }

                            }
                            else
                            {
                                scoreTable.GetComponent<Text>().text = "Failed to fetch scores. Error code: " + result.resultCode;
                                Debug.Log("Failed fetching: " + result.resultCode);
                            }
                        }), // Func
                1, 100); // start/end index

                ChangeTextColour();
            }
            else if (enter && menuIndex == 4)
            {
                // ResetTextColor right after this undoes the pulse, so every row is left at full
                // colour. With menuIndex back at 1 and the wait text restored, the next opening
                // starts the same way it does after Cancel.
                ChangeTextColour();
                ResetTextColor();
                menuIndex = 1;
                scoreTable.GetComponent<Text>().text = "Please wait...";
                leaderboardsPanel.SetActive(false);
            }
        }
    }
}

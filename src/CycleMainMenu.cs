/*
 * Runs the title menu: five rows for start, options, how to play, credits and exit. The rows are
 * navigated with keys or a controller stick with wrap-around, and the selected row pulses its
 * alpha. Each frame, CheckForActivePanels sets panelActive when any sub-panel is open, which
 * freezes navigation and confirm here and keeps every row at full colour. Confirm opens the
 * matching panel or quits. The menu stops reacting once the CycleLevelSelect on the same
 * GameObject reports a started game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class CycleMainMenu : MonoBehaviour
{
    /// <summary>
    /// Row 1 start, 2 options, 3 how to play, 4 credits, 5 exit.
    /// </summary>
    private int menuIndex = 1;
    private int minMenuIndex = 1;
    private int maxMenuIndex = 5;
    /// <summary>
    /// Color32 converts implicitly to Color, so alpha 255 becomes 1 in tempColor.
    /// </summary>
    private Color32 fullColor = new Color32(235, 215, 255, 255);
    private float alphaChangeSpeed = 2.5f;

    public GameObject optionsPanel;
    public GameObject howToPlayPanel;
    public GameObject creditsPanel;
    public GameObject levelSelectPanel;
    public GameObject leaderboardsPanel;

    public Text startText;
    public Text optionsText;
    public Text howToPlayText;
    public Text creditsText;
    public Text exitText;
    public Text leaderboardsText;

    /// <summary>
    /// Recomputed every frame by CheckForActivePanels, so a value set from outside is replaced on
    /// the next Update.
    /// </summary>
    public bool panelActive = false;
    private bool gameStarted = false;
    private float lastJoystickMovement;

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
    }

    // Update is called once per frame
    void Update()
    {
        //Controller support
        ChangeTextColour();

        // The pulse above runs even after a game has started; only the panel check, navigation and
        // confirm are skipped.
        if (!GetComponent<CycleLevelSelect>().gameStarted)
        {
            // Must run before input handling, so that panelActive reflects panels opened or closed
            // since the last frame.
            CheckForActivePanels();

            bool up = Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W);
            bool down = Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S);

            bool controllerMovingUp = false;
            bool controllerMovingDown = false;

            if(player != null)
            {
                // A step fires only on the frame the axis first reads exactly 1 or -1; holding the
                // stick does not repeat the step.
                if (player.GetAxis("Move Vertical") == 1 && lastJoystickMovement != 1)
                {
                    controllerMovingUp = true;
                }
                else if(player.GetAxis("Move Vertical") != 1)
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
                if (!panelActive)
                {
                    // Example: down on row 5 returns to row 1, and up on row 1 goes to row 5.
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

                    // ChangeTextColour already ran on the old row this frame, so the reset clears
                    // that row; the new row starts pulsing next frame from full alpha.
                    ResetTextColor();
                }
               
            }
            // Confirm is still read while a panel is open, but executeMenuSelection does nothing
            // then.
            if (player.GetButtonDown("Confirm") || player.GetButtonDown("Pause") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Explode"))
            {
                executeMenuSelection();
            }
        }
    }

    private void ResetTextColor()
    {
        startText.GetComponent<Text>().color = fullColor;
        optionsText.GetComponent<Text>().color = fullColor;
        howToPlayText.GetComponent<Text>().color = fullColor;
        creditsText.GetComponent<Text>().color = fullColor;
        exitText.GetComponent<Text>().color = fullColor;

        tempColor = fullColor;
    }

    private void ChangeTextColour()
    {
        // Alpha swings between about 0.5 and 1. At 60 frames per second each step is about 0.042,
        // so a full cycle takes about 0.4 seconds.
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

        if (menuIndex == 1)
        {
            startText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 2)
        {
            optionsText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 3)
        {
            howToPlayText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 4)
        {
            creditsText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 5)
        {
            exitText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 6)
        {
            exitText.GetComponent<Text>().color = tempColor;
        }
    }

    private void executeMenuSelection()
    {
        if (!panelActive)
        {
            bool enter = (player.GetButtonDown("Confirm") || player.GetButtonDown("Pause") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Explode")) && !panelActive;
            // Start opens level select but keeps menuIndex at 1. The other panel rows also set it
            // back to 1, so closing any panel returns the selection to Start.
            if (enter && menuIndex == 1)
            {
                levelSelectPanel.SetActive(true);
            }
            else if (enter && menuIndex == 2)
            {
                optionsPanel.SetActive(true);
                menuIndex = 1;
                ChangeTextColour();
            }
            else if (enter && menuIndex == 3)
            {
                howToPlayPanel.SetActive(true);
                menuIndex = 1;
                ChangeTextColour();
            }
            else if (enter && menuIndex == 4)
            {
                creditsPanel.SetActive(true);
                menuIndex = 1;
                ChangeTextColour();
            }
            else if (enter && menuIndex == 5)
            {
                // Application.Quit closes a built player; in the editor it has no effect.
                Application.Quit();
            }
            else if (enter && menuIndex == 6)
            {
                Application.Quit();
            }
        }
    }

    private void closePanels()
    {
        optionsPanel.SetActive(false);
        howToPlayPanel.SetActive(false);
        creditsPanel.SetActive(false);
        levelSelectPanel.SetActive(false);
        leaderboardsPanel.SetActive(false);
    }

    private void CheckForActivePanels()
    {
        // While any of the five panels is open, the rows are reset every frame. This overrides the
        // pulse applied earlier in Update and keeps the main rows steady.
        if (howToPlayPanel.activeSelf || creditsPanel.activeSelf || optionsPanel.activeSelf || levelSelectPanel.activeSelf || leaderboardsPanel.activeSelf){
            ResetTextColor();
            panelActive = true;
        }
        else if(!howToPlayPanel.activeSelf && !creditsPanel.activeSelf && !optionsPanel.activeSelf && !levelSelectPanel.activeSelf && !leaderboardsPanel.activeSelf)
        {
            panelActive = false;
        }

    }

}

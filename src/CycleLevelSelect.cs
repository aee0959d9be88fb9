/*
 * Lets the player pick a starting level from up to five rows, for levels 1, 10, 20, 30 and 40,
 * limited by the highest level saved in PlayerPrefs. Update moves a wrapping selection with keys
 * or a controller stick and pulses the selected row. On a confirm press it calls
 * executeMenuSelection, which stores the chosen level in CrossData.startingLevel and loads
 * GameScene. Its public gameStarted flag is read by the main and leaderboard menus on the same
 * GameObject to stop their input once a level starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class CycleLevelSelect : MonoBehaviour
{
    private int menuIndex = 1;
    private int minMenuIndex = 1;
    /// <summary>
    /// Start overwrites this from the saved highest level, so the initial 5 only holds until then.
    /// </summary>
    private int maxMenuIndex = 5;
    private Color fullColor = new Color32(224, 109, 216, 255);
    private float alphaChangeSpeed = 2.5f;

    public Text levelOneText;
    public Text levelTenText;
    public Text levelTwentyText;
    public Text levelThirtyText;
    public Text levelFourtyText;

    public GameObject levelSelectPanel;
    /// <summary>
    /// Counts confirm presses while the panel is open. At 0 the next press only arms the menu, and
    /// at 1 the next press launches; Cancel sets it back to 0.
    /// </summary>
    private int pressedConfirmCount = 0;

    public bool gameStarted = false;
    private float lastJoystickMovement;

    /// <summary>
    /// Highest level reached, read from the PlayerPrefs key Highest Level, with 1 as the default
    /// when nothing is saved.
    /// </summary>
    private int highestRichedLevel;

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
        highestRichedLevel = PlayerPrefs.GetInt("Highest Level", 1);
        player = ReInput.players.GetPlayer(playerId);

        menuIndex = 1;

        // Maps the saved level to the number of unlocked rows, one per ten levels. Example: 25
        // gives 3, so levels 1, 10 and 20 are selectable, while the default of 1 leaves only row
        // 1.
        if(highestRichedLevel <= 9)
        {
            maxMenuIndex = 1;
        }
        else if (highestRichedLevel <= 19)
        {
            maxMenuIndex = 2;
        }
        else if (highestRichedLevel <= 29)
        {
            maxMenuIndex = 3;
        }
        else if (highestRichedLevel <= 39)
        {
            maxMenuIndex = 4;
        }
        else if (highestRichedLevel >= 40)
        {
            maxMenuIndex = 5;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // gameStarted stays true after a launch, so input stops while the scene load proceeds.
        if (!gameStarted && levelSelectPanel.activeSelf)
        {
            //Controller support
            ChangeTextColour();

            bool up = Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W);
            bool down = Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S);
            bool controllerMovingUp = false;
            bool controllerMovingDown = false;

            if (player != null)
            {
                // Edge detection: a step fires only on the frame the axis first reaches exactly 1
                // or -1, so a held stick moves one row.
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

            if (down || up || controllerMovingUp || controllerMovingDown)
            {
                // Resetting before the index changes clears the pulse from the row being left.
                ResetTextColor();
                // Wraps within 1 to maxMenuIndex. Example with maxMenuIndex 3: down on row 3 goes
                // to row 1 and up on row 1 goes to row 3; with maxMenuIndex 1, both directions
                // stay on row 1.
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

                ChangeTextColour();
            }
            if (player.GetButtonDown("Confirm") || player.GetButtonDown("Pause") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Explode"))
            {
                // The first confirm press seen while the panel is open is swallowed and only arms
                // the menu; later presses launch the selected level.
                if(pressedConfirmCount == 0)
                {
                    pressedConfirmCount = 1;
                }
                else{
                    executeMenuSelection();
                }
            }
            if (player.GetButtonDown("Cancel"))
            {
                // Cancel restores row 1 and disarms the confirm counter, so after reopening, one
                // press is again swallowed before a launch.
                menuIndex = 1;
                pressedConfirmCount = 0;
                levelSelectPanel.SetActive(false);
                ResetTextColor();
            }
        }
    }

    private void ResetTextColor()
    {
        levelOneText.GetComponent<Text>().color = fullColor;
        levelTenText.GetComponent<Text>().color = fullColor;
        levelTwentyText.GetComponent<Text>().color = fullColor;
        levelThirtyText.GetComponent<Text>().color = fullColor;
        levelFourtyText.GetComponent<Text>().color = fullColor;

        tempColor = fullColor;
    }

    private void ChangeTextColour()
    {
        // Pulses alpha between about 0.5 and 1 at alphaChangeSpeed per second. The bound check
        // comes first, so the value can overshoot by one frame's step.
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
            levelOneText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 2)
        {
            levelTenText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 3)
        {
            levelTwentyText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 4)
        {
            levelThirtyText.GetComponent<Text>().color = tempColor;
        }
        else if (menuIndex == 5)
        {
            levelFourtyText.GetComponent<Text>().color = tempColor;
        }
    }

    private void executeMenuSelection()
    {
        // Recomputed here, so the method acts only on a frame where one of the four buttons went
        // down; Update calls it on such a frame.
        bool enter = player.GetButtonDown("Confirm") || player.GetButtonDown("Pause") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Explode");

        if (enter && menuIndex == 1) // level 1
        {
            ChangeTextColour();
            // Set before loading so that this menu and the others on the same object stop handling
            // input.
            gameStarted = true;
            // The chosen level reaches the next scene through CrossData.startingLevel. Row 1
            // stores 1, and rows 2 to 5 store 10, 20, 30 and 40.
            CrossData.startingLevel = 1;
            SceneManager.LoadScene("GameScene");
        }
        else if (enter && menuIndex == 2) // level 10
        {  
            ChangeTextColour();
            gameStarted = true;
            CrossData.startingLevel = 10;
            SceneManager.LoadScene("GameScene");
        }
        else if (enter && menuIndex == 3) // level 20
        {
            ChangeTextColour();
            gameStarted = true;
            CrossData.startingLevel = 20;
            SceneManager.LoadScene("GameScene");
        }
        else if (enter && menuIndex == 4) // level 30
        {
            ChangeTextColour();
            gameStarted = true;
            CrossData.startingLevel = 30;
            SceneManager.LoadScene("GameScene");
        }
        else if (enter && menuIndex == 5) // level 40
        {
            ChangeTextColour();
            gameStarted = true;
            CrossData.startingLevel = 40;
            SceneManager.LoadScene("GameScene");
        }
    }
}

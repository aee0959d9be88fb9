using UnityEngine;

/// <summary>
/// Tints the reticle yellow on a push, then fades red and green back to white over the cooldown;
/// coolingDown stays true until the fade is done.
/// </summary>
public class ManagePushCoolDown : MonoBehaviour
{
    private float slowTimeScale = 0.4f; // The value for the player's movement speed with the slow time powerup.

    private const float MIN_COLOUR_VALUE = 0.1f; // The minimum value for the colour values of the recticle.
    private const float COLOUR_VALUE_INCREMENT = 0.4f; // The number to increment the colour values of the recticle by.

    private GameObject gameManager;

    public bool coolingDown;
    public bool justHit;

    private GameObject player; // A Reference to the player.
    private SpriteRenderer sr; // A reference to this attack power up.
    private Color tempColor; // A temporary colour variable to manage resetting the attack powerup's colour.

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        sr = GetComponent<SpriteRenderer>(); // Get the sprite renderer of this attack powerup.
        tempColor = new Color(1.0f, 1.0f, 1.0f); // Set the value for the temporary colour to white.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if(justHit || coolingDown)
            ManageWarning();
    }

    // Manages the visual cue while the push is cooling down.
    void ManageWarning()
    {
        // justHit is consumed here, so a new hit during a cooldown restarts the fade from 0.55.
        if (justHit)
        {
            // Starting at 0.55 with an increment of 0.4 per second, the return to white takes
            // about 1.1 seconds, or about 2.8 seconds under slow time.
            tempColor.g = 0.55f; // Reset the green colour value.
            tempColor.r = 0.55f; // Reset the red colour value.
            coolingDown = true; // Set the state to increment the colour values.
            justHit = false;
        }

        if (coolingDown)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                tempColor.g += COLOUR_VALUE_INCREMENT * (Time.deltaTime * slowTimeScale); // Increment the green colour value.
                tempColor.r += COLOUR_VALUE_INCREMENT * (Time.deltaTime * slowTimeScale); // Increment the red colour value.
            }
            else
            {
                tempColor.g += COLOUR_VALUE_INCREMENT * Time.deltaTime; // Increment the green colour value.
                tempColor.r += COLOUR_VALUE_INCREMENT * Time.deltaTime; // Increment the red colour value.
            }
        }
        else
        {
            ResetColour(); // Call the function to reset the colour values.
            coolingDown = false; // Set the state to reset the colour values.
        }

        // Only green is tested because red and green always move together, so ending the fade on
        // green also ends it on red.
        if (tempColor.g >= 1)
        {
            ResetColour(); // Call the function to reset the colour values.
            coolingDown = false; // Set the state to reset the colour values.
        }

        sr.color = tempColor; // Set the colour of the recticle to the temporary colour.
    }

    /// <summary>
    /// Resets the colour of the recticle to white.
    /// </summary>
    void ResetColour()
    {
        tempColor.g = 1.0f; // Reset the value of the green colour value to white.
        tempColor.r = 1.0f; // Reset the value of the red colour value to white.
    }

    // Resets the recticle when the player warps in zero gravity levels.
    public void ResetOnWarp()
    {
       ResetColour(); // Call the function to reset the colour values.
       coolingDown = false; // Set the state to reset the colour values.

       sr.color = tempColor; // Set the colour of the recticle to the temporary colour.
    }
}

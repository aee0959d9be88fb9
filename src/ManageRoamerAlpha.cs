using UnityEngine;

/// <summary>
/// Hides roamers while the level-change flash runs, then fades them in once flashTimer runs out.
/// </summary>
public class ManageRoamerAlpha : MonoBehaviour
{
    private GameObject gameManager; // A Reference to the game manager.
    private Color tempColor; // A temporary colour variable for managing the alpha of the roamer enemies.
    private float alphaChangeSpeed = 3.0f; // The speed to increment the alpha channel of roamer enemies by.

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager"); // Find the game manager.
        tempColor = this.GetComponent<SpriteRenderer>().color; // Get the value for the temporary colour based on the colour of the roamer.
    }

    // Update is called once per frame
    void Update()
    {

        // The fade-in only runs while flashingLevelChange is still true; if it is cleared first,
        // roamers stay at the alpha they had reached.
        if (gameManager.GetComponent<SpawnEnemy>().flashingLevelChange == true && gameManager.GetComponent<SpawnEnemy>().flashTimer > 0)
        {
            tempColor.a = 0; // Disable the alpha channel of roamer enemies.
            this.GetComponent<SpriteRenderer>().color = tempColor; // Assign the value for the colour of the roamer enemies.
        }
        else if(gameManager.GetComponent<SpawnEnemy>().flashingLevelChange == true && gameManager.GetComponent<SpawnEnemy>().flashTimer <= 0)
        {
            if(tempColor.a < 1.0f) // If roamers have not yet reached full visibility...
            {
                // At 3 per second the fade from 0 to 1 takes about a third of a second.
                tempColor.a += alphaChangeSpeed * Time.deltaTime; // Increment the alpha channel of roamer enemies by the alpha change speed over time.
                this.GetComponent<SpriteRenderer>().color = tempColor; // Assign the value for the colour of the roamer enemies.
            }
        }
    }
}

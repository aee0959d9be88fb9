/*
 * Turns contact with a spawned power-up into a flag on the game manager's PowerUpManager, matching
 * the pickup by its instantiated name, and destroys the pickup.
 */
using UnityEngine;

public class PowerUpCollisions : MonoBehaviour
{
    GameObject gameManager;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Names only match objects created with Instantiate from these prefabs, since Unity
        // appends (Clone) to the copy's name.
        if (collision.gameObject.name == "PowerUpExplosion(Clone)")
        {
            gameManager.GetComponent<PowerUpManager>().explosionPowerGiven = true;
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.name == "PowerUpExtraLife(Clone)")
        {
            gameManager.GetComponent<PowerUpManager>().extraLifeGiven = true;
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.name == "PowerUpSlowDownExtension(Clone)")
        {
            gameManager.GetComponent<PowerUpManager>().slowdownPowerGiven = true;
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.name == "PowerUpExtraBomb(Clone)")
        {
            // The extra-bomb pickup is left in place here. AwardExtraBomb, when attached to a
            // pickup, adds the bomb and destroys it on contact with a Player-tagged object.
            gameManager.GetComponent<PowerUpManager>().extraBombGiven = true;
        }
        else if (collision.gameObject.name == "PowerUpBiggerWave(Clone)")
        {
            gameManager.GetComponent<PowerUpManager>().wavePowerGiven = true;
            Destroy(collision.gameObject);
        }
    }
}

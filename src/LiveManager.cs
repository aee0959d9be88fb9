/*
 * Shows the lives count each frame and sets gameOver, which the game-over menu reads, when lives
 * reach zero or SpawnEnemy reaches level 51. It also passes a one-shot playDeathSound request to
 * PlayDeathSound on the AudioManager object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiveManager : MonoBehaviour
{
    public Text lifeDisplay;
    public Text gameOverDisplay;
    public int numberOfLives = 5;
    public bool gameOver;
    public bool playDeathSound;
    private GameObject audioManager;

    void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
    }

    void Update()
    {
        lifeDisplay.text = "LIVES: " + numberOfLives.ToString();

        if (numberOfLives <= 0)
        {
            // The display is written before this clamp, so a negative count can show for one
            // frame.
            numberOfLives = 0;
            gameOver = true;
            gameOverDisplay.text = "GAME OVER!";
        }
        else if (GetComponent<SpawnEnemy>().levelNumber == 51)
        {
            //Final Level
            gameOver = true;
            gameOverDisplay.text = "CONGRATULATIONS!\nA WINNER IS MOO!";
        }

        if (playDeathSound)
        {
            audioManager.GetComponent<PlayDeathSound>().playSound = true;
            // Cleared after forwarding, so each request triggers the sound once.
            playDeathSound = false;
        }
    }
}

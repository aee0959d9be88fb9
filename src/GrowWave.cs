/*
 * Grows the wave's scale on both axes every frame. The rate depends on whether the bigger-wave
 * power-up is on and whether time is slowed, both read from components on the GameManager. Start
 * finds the tagged objects once and sets PlayWaveSound's playSound flag, so the wave sound plays
 * on that component's next Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GrowWave : MonoBehaviour
{
    /// <summary>
    /// Scale units added per second, or poweredUpSpeed's 1 while biggerWaveEnabled is set.
    /// </summary>
    private float normalGrowSpeed = 0.5f;
    private float poweredUpSpeed = 1f;
    /// <summary>
    /// Multiplies growth in slow motion: 0.5 per second becomes 0.2, and 1 becomes 0.4.
    /// </summary>
    private float slowTimeScale = 0.4f;
    private GameObject gameManager;
    private GameObject player;
    private GameObject audioManager;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        player = GameObject.FindGameObjectWithTag("Player");
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
        audioManager.GetComponent<PlayWaveSound>().playSound = true;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 scale = this.transform.localScale;

        // Player is fetched only in Start; once it is destroyed, Unity's overloaded equality makes
        // it compare equal to null.
        if (player != null && !gameManager.GetComponent<PowerUpManager>().biggerWaveEnabled)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {

                scale.x += normalGrowSpeed * (Time.deltaTime * slowTimeScale);
                scale.y += normalGrowSpeed * (Time.deltaTime * slowTimeScale);
            }
            else
            {

                scale.x += normalGrowSpeed * Time.deltaTime;
                scale.y += normalGrowSpeed * Time.deltaTime;
            }
        }
        else if (player != null && gameManager.GetComponent<PowerUpManager>().biggerWaveEnabled)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {

                scale.x += poweredUpSpeed * (Time.deltaTime * slowTimeScale);
                scale.y += poweredUpSpeed * (Time.deltaTime * slowTimeScale);
            }
            else
            {
                scale.x += poweredUpSpeed * Time.deltaTime;
                scale.y += poweredUpSpeed * Time.deltaTime;
            }
        }
        // normal wave growth with player dead
        else if (player == null)
        {

            // This branch ignores both the power-up and the slow-motion flags.
            scale.x += normalGrowSpeed * Time.deltaTime;
            scale.y += normalGrowSpeed * Time.deltaTime;

        }

        this.transform.localScale = scale;

    }
}

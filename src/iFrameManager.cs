/*
 * Gives a freshly spawned player temporary invincibility through KillPlayer.invincable and pulses
 * the sprite's alpha while it lasts. The countdown starts at 1 second and is held at 2 seconds
 * while SpawnEnemy is not ready for all spawns. When it ends, alpha is set to 1 and invincibility
 * is removed.
 */
using UnityEngine;

public class iFrameManager : MonoBehaviour
{
    const float MAX_LEVEL_START_TIMER = 2.0f;
    public float timer = 1;
    Color tempColor;
    float alphaChangeSpeed = 2.5f;
    bool goingUp;
    GameObject gameManager;
    
    void Start ()
    {
        tempColor = gameObject.GetComponent<SpriteRenderer>().color;
        GetComponent<KillPlayer>().invincable = true;
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
	}
	
	void Update ()
    {
        if (!gameManager.GetComponent<SpawnEnemy>().readyForAllSpawn)
        {
            timer = MAX_LEVEL_START_TIMER;
        }

        
        if (timer > 0)
        {
            GetComponent<KillPlayer>().invincable = true;
            timer -= Time.deltaTime;

            //Alpha Increase/Decrease
            if (tempColor.a <= 0.25f)
            {
                // Alpha bounces between about 0.25 and 1 at 2.5 per second, so one swing takes
                // about 0.3 s.
                goingUp = true;
            }
            else if (tempColor.a >= 1)
            {
                goingUp = false;
            }

            if (goingUp)
            {
                tempColor.a += alphaChangeSpeed * Time.deltaTime;
            }
            else
            {
                tempColor.a -= alphaChangeSpeed * Time.deltaTime;
            }
        }
        else
        {
            tempColor.a = 1;
            GetComponent<KillPlayer>().invincable = false;
        }
       

        gameObject.GetComponent<SpriteRenderer>().color = tempColor;
	}
}

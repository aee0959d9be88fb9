/*
 * Respawns the player prefab three seconds after no Player-tagged object is found, as long as
 * LiveManager still has lives and the level number is not 51. The spawn point depends on the level
 * band.
 */
using UnityEngine;
using UnityEngine.UI;

public class RespawnPlayer : MonoBehaviour
{
    public bool foundPlayer = false;
    public GameObject player;
    const float LOWER_Y_SPAWN = -5.25f;
    const int BUMPER_LEVEL_A1 = 5;
    const int BUMPER_LEVEL_B1 = 9;
    const int BUMPER_LEVEL_B2 = 19;
    const int BUMPER_LEVEL_C1 = 24;
    const int BUMPER_LEVEL_C2 = 34;
    const int BUMPER_LEVEL_D1 = 39;
    const float MAX_TIMER = 3.0f;

    float respawnTimer = MAX_TIMER;
	
	void Start ()
    {

	}

    void Update ()
    {
        if(GetComponent<SpawnEnemy>().levelNumber != 51)
        {
            // The found object converts to bool through UnityEngine.Object's implicit operator,
            // which is true when a live Player exists.
            foundPlayer = (GameObject.FindGameObjectWithTag("Player"));

            if (foundPlayer == false)
            {
                // With no lives left the timer stops and no respawn happens.
                if (respawnTimer > 0 && GetComponent<LiveManager>().numberOfLives > 0)
                {
                    respawnTimer -= Time.deltaTime;
                }
                else if (respawnTimer <= 0 && GetComponent<LiveManager>().numberOfLives > 0)
                {
                    // Levels below 5, 10–19, 25–34 and above 39 spawn at the origin; levels 5–9,
                    // 20–24 and 35–39 spawn at y = -5.25. Example: level 22 fails every band and
                    // uses the lower point.
                    if (GetComponent<SpawnEnemy>().levelNumber < BUMPER_LEVEL_A1 || (GetComponent<SpawnEnemy>().levelNumber > BUMPER_LEVEL_B1 && GetComponent<SpawnEnemy>().levelNumber <= BUMPER_LEVEL_B2)
                        || ((GetComponent<SpawnEnemy>().levelNumber > BUMPER_LEVEL_C1) && (GetComponent<SpawnEnemy>().levelNumber <= BUMPER_LEVEL_C2) || GetComponent<SpawnEnemy>().levelNumber > BUMPER_LEVEL_D1))
                    {
                        Instantiate(player, new Vector2(0, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(player, new Vector2(0, LOWER_Y_SPAWN), Quaternion.identity);
                    }
                
                    respawnTimer = MAX_TIMER;
                }
            }
        }

    }
}

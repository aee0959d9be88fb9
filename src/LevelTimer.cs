/*
 * Keeps two timers for play. The first is a 120-second level countdown that runs only while
 * SpawnEnemy.readyForAllSpawn is true on the GameManager object. The second counts up to 10
 * seconds, after which a DeathChaser prefab is placed at a random screen edge. Other code restarts
 * either timer by setting resetLevelTimer or resetDeathChaserTimer, and the flag is cleared on the
 * next Update. Moving to a higher level also zeroes the chaser count and removes any existing
 * chaser.
 */
using UnityEngine;

public class LevelTimer : MonoBehaviour
{
    private GameObject gameManager;
    public GameObject deathChaser;
    private GameObject player;
    int currentLevelNumber;
    const float MAX_LEVEL_TIMER = 120;
    public bool resetLevelTimer;
    public float levelTimer = MAX_LEVEL_TIMER;
    const float MAX_TIMER = 10f;
    public bool resetDeathChaserTimer;
    public float deathChaserTimer;

    //SPAWN
    float LeftxSpawnPos = -19.5f;
    float RightxSpawnPos = 19.5f;
    float TopYSpawnPos = -11.5f;
    float BottomYSpawnPos = 11.5f;
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        player = GameObject.FindGameObjectWithTag("Player");
        currentLevelNumber = GetComponent<SpawnEnemy>().levelNumber;
        levelTimer = MAX_LEVEL_TIMER;
    }

    void Update()
    {
        if (gameManager.GetComponent<SpawnEnemy>().readyForAllSpawn)
        {
            LevelTimerManagement();
        }
        DeathChaserTimeManagement();
        
    }

    private void LevelTimerManagement()
    {
        if (levelTimer > 0)
        {
            levelTimer -= Time.deltaTime;
        }
        if (resetLevelTimer)
        {
            levelTimer = MAX_LEVEL_TIMER;
            resetLevelTimer = false;
        }
    }


    private void DeathChaserTimeManagement()
    {
        if (resetDeathChaserTimer)
        {
            deathChaserTimer = 0;
            resetDeathChaserTimer = false;
            DestroyDeathChaser();
        }

        if (GetComponent<SpawnEnemy>().levelNumber > currentLevelNumber)
        {
            currentLevelNumber = GetComponent<SpawnEnemy>().levelNumber;
            deathChaserTimer = 0;
            DestroyDeathChaser();
        }

        if (gameManager.GetComponent<SpawnEnemy>().readyForAllSpawn)
        {
            // The chaser count pauses while a WarpSpawn clone exists. Once the count reaches 10 it
            // stops growing, so a chaser is spawned on any frame with no chaser present and a
            // player found. A destroyed chaser is therefore replaced at once until the count is
            // reset.
            if (deathChaserTimer < MAX_TIMER && GameObject.Find("WarpSpawn(Clone)") == null)
            {
                deathChaserTimer += Time.deltaTime;
            }
            else if (deathChaserTimer >= MAX_TIMER && GameObject.Find("DeathChaser(Clone)") == null 
                && player != null)
            {
                //DEATH CHASER SPAWNS ON SCREEN
                SpawnDeathChaser();
            }
        }

        // The player is looked up again while missing, so chaser spawning resumes once a new
        // Player-tagged object appears.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
    }

    private void SpawnDeathChaser()
    {
        float spawnX = 0f;
        float spawnY = 0f;
        
        // Integer Random.Range excludes the upper bound, so Range(1, 3) gives 1 or 2, an even
        // split. Half the time the chaser goes on the left or right edge with y between 0.15 and
        // 5.8. Otherwise it goes on the top or bottom edge with x between 0.09 and 12.8.
        if (Random.Range(1, 3) == 1)
        {
            if (Random.Range(1, 3) == 1)
            {
                spawnX = LeftxSpawnPos;
            }
            else
            {
                spawnX = RightxSpawnPos;
            }
            spawnY = Random.Range(0.15f, 5.8f);//ydistance
        }
        else
        {
            if (Random.Range(1, 3) == 1)
            {
                spawnY = TopYSpawnPos;
            }
            else
            {
                spawnY = BottomYSpawnPos;
            }
            spawnX = Random.Range(0.09f, 12.8f);//xdistance
        }

        Instantiate(deathChaser, new Vector2(spawnX, spawnY), Quaternion.identity);
    }

    private void DestroyDeathChaser()
    {
        // The chaser is found by its instance name, and removal goes through its own
        // DestroyDeathChaser.
        if (GameObject.Find("DeathChaser(Clone)") != null)
        {
            GameObject.Find("DeathChaser(Clone)").GetComponent<EnemyDeathChaser>().DestroyDeathChaser();
        }
    }

    
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the levels from CrossData.startingLevel to 50: flashes each level in, brings its hazards and
/// enemies in through warp markers, and moves on once no enemy but roamers and the death chaser is
/// left. Level 51 is the win and spawns nothing.
/// </summary>
public class SpawnEnemy : MonoBehaviour
{
    //PUBLIC
    public int levelNumber;
    public bool flashingLevelChange;
    public float flashTimer;
    public bool readyForAllSpawn;

    //Enemy prefabs, in the order the levels bring them in
    public GameObject wanderer;
    public GameObject patroller;
    public GameObject bouncer;
    public GameObject chaser;
    public GameObject randomShooter;
    public GameObject exploder;
    public GameObject charger;
    public GameObject wanderThenChase;
    public GameObject cluster;
    public GameObject targetedShooter;
    public GameObject mineDropper;
    public GameObject fourwayShooter;
    public GameObject randomThreewayShooter;
    public GameObject spawner;

    //Hazard prefabs
    public GameObject levelMine;
    public GameObject wormhole;

    //Spawn markers
    public GameObject warpSpawn;
    public GameObject spawnTestObject;

    //Layouts
    public GameObject bumperLayout;
    public GameObject wallLayout;

    public Text levelLabel;

    //PRIVATE
    private GameObject audioManager;
    private int startingLevel;
    private List<GameObject> toSpawn = new List<GameObject>();
    private float spawnTimer;
    private int warpsRunning;

    //PRIVATE CONST
    private const int FINAL_LEVEL = 50;
    private const float MAX_FLASH_TIMER = 1.5f;
    private const float ROAMER_FADE_TIME = 0.5f;
    private const float SPAWN_INTERVAL = 0.25f;
    private const float WARP_TIME = 1f;
    private const int TIME_BONUS_PER_SECOND = 10;

    // Set in Awake so that the Start of LevelManager and LevelTimer already read the starting level.
    void Awake()
    {
        levelNumber = CrossData.startingLevel;
        startingLevel = levelNumber;
    }

    void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
        StartLevel();
    }

    void Update()
    {
        if (levelNumber > FINAL_LEVEL)
        {
            return;
        }

        if (flashingLevelChange)
        {
            // flashTimer runs on below 0 so that roamers have ROAMER_FADE_TIME to fade back in
            // before the flag drops.
            flashTimer -= Time.deltaTime;
            if (flashTimer <= -ROAMER_FADE_TIME)
            {
                flashingLevelChange = false;
            }
        }
        else if (toSpawn.Count > 0)
        {
            spawnTimer -= Time.deltaTime;
            if (spawnTimer <= 0)
            {
                StartCoroutine(BringIn(toSpawn[0]));
                toSpawn.RemoveAt(0);
                spawnTimer = SPAWN_INTERVAL;
            }
        }
        else if (!readyForAllSpawn)
        {
            readyForAllSpawn = (warpsRunning == 0);
        }
        else if (!GetComponent<LiveManager>().gameOver && LevelCleared())
        {
            NextLevel();
        }
    }

    void StartLevel()
    {
        flashingLevelChange = true;
        flashTimer = MAX_FLASH_TIMER;
        levelLabel.text = "LEVEL " + levelNumber;
        SwitchLayout();

        // Level mines from level 15, one more every 10 levels; a pair of wormholes from level 30
        // (a wormhole needs another one to send enemies to).
        for (int i = 0; levelNumber >= 15 && i < 1 + (levelNumber - 15) / 10; i++)
        {
            toSpawn.Add(levelMine);
        }
        if (levelNumber >= 30)
        {
            toSpawn.Add(wormhole);
            toSpawn.Add(wormhole);
        }

        // A new enemy type every third level (1, 4, ... 40); the level's enemies cycle from the
        // newest type back through the older ones.
        GameObject[] enemyTypes = { wanderer, patroller, bouncer, chaser, randomShooter, exploder, charger,
            wanderThenChase, cluster, targetedShooter, mineDropper, fourwayShooter, randomThreewayShooter, spawner };
        int typesIn = Mathf.Min(1 + (levelNumber - 1) / 3, enemyTypes.Length);
        int enemyCount = 4 + levelNumber / 3;
        for (int i = 0; i < enemyCount; i++)
        {
            toSpawn.Add(enemyTypes[typesIn - 1 - i % typesIn]);
        }
        spawnTimer = 0;
    }

    /// <summary>
    /// Bands as CheckSpawnSpot and RespawnPlayer have them: the centre bumper on 5-9, 20-24 and
    /// 35-39, the four wall blocks on 10-14, 25-29 and 40-44, open otherwise.
    /// </summary>
    void SwitchLayout()
    {
        bool bumper = (levelNumber >= 5 && levelNumber <= 9) || (levelNumber >= 20 && levelNumber <= 24) || (levelNumber >= 35 && levelNumber <= 39);
        bool walls = (levelNumber >= 10 && levelNumber <= 14) || (levelNumber >= 25 && levelNumber <= 29) || (levelNumber >= 40 && levelNumber <= 44);

        if (bumperLayout.activeSelf != bumper || wallLayout.activeSelf != walls)
        {
            bumperLayout.SetActive(bumper);
            wallLayout.SetActive(walls);
            audioManager.GetComponent<PlayLayoutChangeSound>().playSound = true;
        }
    }

    IEnumerator BringIn(GameObject prefab)
    {
        warpsRunning++;

        // CheckSpawnSpot moves the test object to a free spot for the layout when it starts.
        GameObject testObject = Instantiate(spawnTestObject);
        yield return null;

        GameObject warp = Instantiate(warpSpawn, testObject.transform.position, Quaternion.identity);
        Destroy(testObject);
        audioManager.GetComponent<PlayEnemySpawnAppearSound>().playSound = true;
        yield return new WaitForSeconds(WARP_TIME);

        GameObject newEnemy = Instantiate(prefab, warp.transform.position, Quaternion.identity);
        // Enemies start inside the playfield; the hazards have no LockEnemyInPlayfield.
        if (newEnemy.GetComponent<LockEnemyInPlayfield>() != null)
        {
            newEnemy.GetComponent<LockEnemyInPlayfield>().enteredPlayfield = true;
        }
        Destroy(warp);

        warpsRunning--;
    }

    bool LevelCleared()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            if (enemy.name != "EnemyRoamer(Clone)" && enemy.name != "DeathChaser(Clone)")
            {
                return false;
            }
        }
        return true;
    }

    void NextLevel()
    {
        readyForAllSpawn = false;

        // The quicker the level, the more of LevelTimer's 120 s countdown is left for the bonus.
        GetComponent<PointsManager>().totalPoints += (int)GetComponent<LevelTimer>().levelTimer * TIME_BONUS_PER_SECOND;
        GetComponent<LevelTimer>().resetLevelTimer = true;
        LevelAchievement();

        levelNumber++;
        audioManager.GetComponent<PlayNewLevelSound>().playSound = true;
        if (levelNumber > PlayerPrefs.GetInt("Highest Level", 1))
        {
            PlayerPrefs.SetInt("Highest Level", levelNumber);
        }

        foreach (GameObject hazard in GameObject.FindGameObjectsWithTag("LevelMine"))
        {
            Destroy(hazard);
        }
        foreach (GameObject hazard in GameObject.FindGameObjectsWithTag("Wormhole"))
        {
            Destroy(hazard);
        }

        if (levelNumber > FINAL_LEVEL)
        {
            GetComponent<AchievementManager>().CompleteGameAchievement();
            if (startingLevel == 1)
            {
                GetComponent<AchievementManager>().OneCreditCompletion();
            }
        }
        else
        {
            StartLevel();
        }
    }

    // Called with the level just cleared.
    void LevelAchievement()
    {
        AchievementManager achievements = GetComponent<AchievementManager>();
        switch (levelNumber)
        {
            case 5: achievements.Level5Achievement(); break;
            case 10: achievements.Level10Achievement(); break;
            case 15: achievements.Level15Achievement(); break;
            case 20: achievements.Level20Achievement(); break;
            case 25: achievements.Level25Achievement(); break;
            case 30: achievements.Level30Achievement(); break;
            case 35: achievements.Level35Achievement(); break;
            case 40: achievements.Level40Achievement(); break;
            case 45: achievements.Level45Achievement(); break;
            case 50: achievements.Level50Achievement(); break;
        }
    }
}

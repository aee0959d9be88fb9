/*
 * Moves an enemy in a fixed straight line that is mirrored off the playfield walls, and makes it
 * lay `spawn` objects at intervals. Start picks that line's speeds. Update moves the enemy while
 * spawnTimer is positive and runs CreateSpawn on every frame. After spawnTimer ends, pauseTimer
 * times a 1 s charge. CreateSpawn then instantiates the prefab and increments the SpawnedCounter
 * on the GameManager, and no spawn is laid while that count is 8 or more. Timers and movement are
 * scaled by slowTimeScale while time is slowed.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    private float slowTimeScale = 0.4f;
    private Rigidbody2D rb;
    private GameObject player;
    public GameObject spawn;

    private const float MAX_PAUSE_TIME = 1; //Seconds
    /// <summary>
    /// Counts down only once spawnTimer reaches zero. Update sets it back to MAX_PAUSE_TIME after
    /// each spawn.
    /// </summary>
    private float pauseTimer = MAX_PAUSE_TIME;

    private const float MIN_SPAWN_TIME = 4; //Seconds
    private const float MAX_SPAWN_TIME = 6; //Seconds
    private float spawnTimer = MAX_SPAWN_TIME;

    private float randomXSpeed;
    private float randomYSpeed;

    private float oldXSpeed;
    private float oldYSpeed;

    private const float MAX_CHANGE_TIME = 6f; //Seconds
    private const float MIN_CHANGE_TIME = 4f; //Seconds
    private float changeTime;

    private GameObject gameManager;
    private GameObject audioManager;

    private const float MAX_SPEED = 1.5f;
    private const float MIN_SPEED = 0.5f;

    private float xSpeed;
    private float ySpeed;
    private float originalXSpeed;
    private float originalYSpeed;

    private void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
        player = GameObject.FindGameObjectWithTag("Player");
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        spawnTimer = Random.Range(MIN_SPAWN_TIME, MAX_SPAWN_TIME);

        rb = (Rigidbody2D)GetComponent("Rigidbody2D");

            // Both speeds start at 0, so this runs at least once. It redraws while either lies in
            // (-0.5, 0.5): (1.1, 0.2) is redrawn, while (1.1, -0.8) is kept.
            while (xSpeed > -MIN_SPEED && xSpeed < MIN_SPEED || ySpeed > -MIN_SPEED && ySpeed < MIN_SPEED) {
                xSpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
                ySpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
            }
        // From here on, originalXSpeed and originalYSpeed are the velocity that MoveEnemy applies
        // and the wall hits flip.
        originalXSpeed = xSpeed; //Saved for use in Animation
        originalYSpeed = ySpeed;
    }

    private void Update()
    {
        if (GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true && GetComponent<MoveEnemyIntoArena>().continueStraightMovement == false && 
			GetComponent<PostWaveMovement>().postWaveMoving == false && GetComponent<BounceOffBumper>().beenBumped == false) {
            if (spawnTimer > 0)
            {
                MoveEnemy();
            }
            CreateSpawn();
        }

        // With no player found, spawnTimer and pauseTimer are reset, so no spawn is charged.
        if (player == null)
        {
            spawnTimer = Random.Range(MIN_SPAWN_TIME, MAX_SPAWN_TIME);
            pauseTimer = MAX_PAUSE_TIME;

            player = GameObject.FindGameObjectWithTag("Player");
        }

        // Zeroed timers lay a spawn at once while below the cap. Repeating on each angry frame
        // lays one per frame until the count reaches 8.
        if(GetComponent<AngerManagement>().angry == true) { //Attack when angry
            spawnTimer = 0;
            pauseTimer = 0;
            CreateSpawn();
        }

        // These are three independent ifs. The last resets pauseTimer after a spawn and must
        // follow CreateSpawn.
        if (spawnTimer > 0) {//Moving state
            GetComponent<AnimationManager>().movingSpeed = originalXSpeed;
            GetComponent<AnimationManager>().chargingAttack = false;
        } if(spawnTimer <= 0) { //Charging state
            GetComponent<AnimationManager>().movingSpeed = 0;
            GetComponent<AnimationManager>().chargingAttack = true;
        } if (pauseTimer <= 0) {//Attack state
            pauseTimer = MAX_PAUSE_TIME;
            GetComponent<AnimationManager>().chargingAttack = false;
            GetComponent<AnimationManager>().attacking = true;
        }

    }

    /// <summary>
    /// Moves the enemy by the fixed velocity, with no easing or random changes.
    /// </summary>
    private void MoveEnemy()
    {
        Vector2 enemyPos = transform.position;
        if (gameManager.GetComponent<TimeManager>().slowedDown == true)
        {
            enemyPos.x += originalXSpeed * (Time.deltaTime * slowTimeScale);
            enemyPos.y += originalYSpeed * (Time.deltaTime * slowTimeScale);
        }
        else
        {
            enemyPos.x += originalXSpeed * Time.deltaTime;
            enemyPos.y += originalYSpeed * Time.deltaTime;
        }
            transform.position = enemyPos;
    }

    private void CreateSpawn()
    {
        // At the cap the else branch redraws spawnTimer every frame, keeping it above zero, so no
        // charge begins.
        if (gameManager.GetComponent<SpawnedCounter>().count < 8) {
            if (spawnTimer <= 0)
            {
                if (gameManager.GetComponent<TimeManager>().slowedDown == true)
                    pauseTimer -= Time.deltaTime * slowTimeScale;
                else
                    pauseTimer -= Time.deltaTime;
                if (pauseTimer <= 0)
                {
                    // The shared count is raised before instantiating, so it counts every spawn
                    // laid by any spawner.
                    gameManager.GetComponent<SpawnedCounter>().count++;
                    audioManager.GetComponent<PlayEnemyLayingSpawnSound>().playSound = true;
                    Instantiate(spawn, transform.position, Quaternion.Euler(0, 0, 0));
                    spawnTimer = Random.Range(MIN_SPAWN_TIME, MAX_SPAWN_TIME);
                }
            }
        } else {
            spawnTimer = Random.Range(MIN_SPAWN_TIME, MAX_SPAWN_TIME);
        }
        // This still runs on the frame spawnTimer was redrawn.
        if (GetComponent<PostWaveMovement>().postWaveMoving == false)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
            {
                spawnTimer -= Time.deltaTime * slowTimeScale;
            }
            else
            {
                spawnTimer -= Time.deltaTime;
            }
        }
    }
    
    private void OnTriggerEnter2D(Collider2D col) //Collision Event
    {
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true)
        {
            if (col.gameObject.tag == "Boundry") {
                // Flags the wall contact on WallCollisionCheck for any Boundry-tagged collider.
                GetComponent<WallCollisionCheck>().wallCollision = true;
            }

            // The Rigidbody2D velocity is mirrored alongside the transform-based speeds, so both
            // point away from the wall.
            Vector2 newVelocity = rb.velocity;

            if (col.gameObject.name == "LeftBoundry") //Collided with left wall
            {
                newVelocity.x = Mathf.Abs(newVelocity.x); //Move right
                // The speed only becomes positive, so a second contact with the same wall cannot
                // flip it back.
                if (originalXSpeed < 0) {
                    originalXSpeed = Mathf.Abs(originalXSpeed);
                }
            }
            else if (col.gameObject.name == "RightBoundry") //Collided with right wall
            {
                newVelocity.x = Mathf.Abs(newVelocity.x) * -1; //Move left
                if  (originalXSpeed > 0) {
                    originalXSpeed = -originalXSpeed;
                }
            }
            else if (col.gameObject.name == "TopBoundry") //Collided with upper wall
            {
                newVelocity.y = Mathf.Abs(newVelocity.y) * -1; //Move down
                if (originalYSpeed > 0) {
                    originalYSpeed = -originalYSpeed;
                }
            }
            else if (col.gameObject.name == "BottomBoundry") //Collided with bottom wall
            {
                newVelocity.y = Mathf.Abs(newVelocity.y); //Move up
                if (originalYSpeed < 0) {
                    originalYSpeed = Mathf.Abs(originalYSpeed);
                }
            }

            rb.velocity = newVelocity;

            // Being hit by a wave restarts the spawn interval and cancels any charge in progress.
            if (col.gameObject.tag == "Wave") {
                spawnTimer = Random.Range(MIN_SPAWN_TIME, MAX_SPAWN_TIME);
                pauseTimer = MAX_PAUSE_TIME;
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Wanders with eased random speed changes, stops when its 3 to 8 second drop timer runs out, then
/// lays a mine after a 1 second pause.
/// </summary>
public class EnemyMineDropper : MonoBehaviour {

    // Preload player object
    private GameObject player;

    // Preload mine game object
    public GameObject mine;

    //Pause before firing variables
    private float pauseTimer = 1.0f;
    private const float MAX_PAUSE_TIME = 1.0f;

    //Mine drop timer variables
    private float dropTimer = MAX_DROP_TIME;
    private const float MIN_DROP_TIME = 3f;
    private const float MAX_DROP_TIME = 8f;

    //Variables for speeds and random speed generation
    private float randomXSpeed;
    private float randomYSpeed;
    private float oldXSpeed;
    private float oldYSpeed;
    private const float MAX_CHANGE_TIME = 6f;
    private const float MIN_CHANGE_TIME = 4f;
    private float changeTime;
    /// <summary>
    /// Range for each axis; picks closer to zero than 0.25 are rerolled, so each axis ends between
    /// 0.25 and 1.5 in size.
    /// </summary>
    public const float MIN_SPEED = -1.5f;
    public const float MAX_SPEED = 1.5f;

    private float slowTimeScale = 0.4f;

    private GameObject gameManager;

    // Listing for sounds
    private GameObject audioManager;

    // Start is called before the first frame update
    private void Start() {
        // Look for player object
        player = GameObject.FindGameObjectWithTag("Player");

        //Get the game manager's game object on start
        gameManager = GameObject.FindGameObjectWithTag("GameManager");

        //Initalize audio manager
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");

        //Get random time for starting the spawn timer
        dropTimer = Random.Range(MIN_DROP_TIME, MAX_DROP_TIME);
    }

    // Update is called once per frame
    void Update() {

        // Only allow dropping mines after the enemy has entered the playfield
        if (GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !GetComponent<MoveEnemyIntoArena>().continueStraightMovement
                && !GetComponent<PostWaveMovement>().postWaveMoving && !GetComponent<BounceOffBumper>().beenBumped) {
            if (dropTimer > 0) {
                MoveEnemy();
            }

            // Stop the mine drop at 9 mines currently in play
            if (GameObject.FindGameObjectsWithTag("Mine").Length < 9) {
                // At 9 or more mines DropMine is skipped, so the drop timer stops counting down as
                // well.
                DropMine();
            }
        }
        // When the player dies, find a new player
        if (player == null) {
            // After a player death the next drop waits 4 to 8 seconds and any charge restarts.
            dropTimer = Random.Range(4f, MAX_DROP_TIME);
            pauseTimer = MAX_PAUSE_TIME;
            player = GameObject.FindGameObjectWithTag("Player");
        }

        if (dropTimer > 0) {
            GetComponent<AnimationManager>().movingSpeed = -oldXSpeed;
            GetComponent<AnimationManager>().chargingAttack = false;
        }
        if (dropTimer <= 0) {
            GetComponent<AnimationManager>().movingSpeed = 0;
            GetComponent<AnimationManager>().chargingAttack = true;
        }
        // pauseTimer is only reset here, after DropMine has laid the mine with it at or below
        // zero.
        if (pauseTimer <= 0) {
            pauseTimer = MAX_PAUSE_TIME;
            GetComponent<AnimationManager>().chargingAttack = false;
            GetComponent<AnimationManager>().attacking = true;
        }
    }

    // Function to move enemy after player fires their wave
    private void MoveEnemy() {
        if (!GetComponent<PostWaveMovement>().postWaveMoving) {
            Vector2 position = transform.position;
            //Generate random speed change
            if (gameManager.GetComponent<TimeManager>().slowedDown) {
                changeTime -= Time.deltaTime * slowTimeScale;
            } else {
                changeTime -= Time.deltaTime;
            }
            // changeTime starts at 0, so the first call picks a target speed at once.
            if (changeTime <= 0) {
                do {
                    randomXSpeed = Random.Range(MIN_SPEED, MAX_SPEED);
                } while (randomXSpeed < 0.25 && randomXSpeed > -0.25);
                do {
                    randomYSpeed = Random.Range(MIN_SPEED, MAX_SPEED);
                } while (randomYSpeed < 0.25 && randomYSpeed > -0.25);
                changeTime = Random.Range(MIN_CHANGE_TIME, MAX_CHANGE_TIME);
            }

            // Easing runs while either axis differs from its target. With t equal to
            // deltaTime the gap shrinks by that fraction each frame; at 60 fps about 63% of it
            // closes per second.
            if (oldXSpeed != randomXSpeed || oldYSpeed != randomYSpeed) {
                if (gameManager.GetComponent<TimeManager>().slowedDown) {
                    oldXSpeed = Mathf.Lerp(oldXSpeed, randomXSpeed, 1.0f * (Time.deltaTime * slowTimeScale));
                    oldYSpeed = Mathf.Lerp(oldYSpeed, randomYSpeed, 1.0f * (Time.deltaTime * slowTimeScale));
                } else {
                    oldXSpeed = Mathf.Lerp(oldXSpeed, randomXSpeed, 1.0f * Time.deltaTime);
                    oldYSpeed = Mathf.Lerp(oldYSpeed, randomYSpeed, 1.0f * Time.deltaTime);
                }
            }

            if (gameManager.GetComponent<TimeManager>().slowedDown) {
                // Change the x position of the enemy while the game is slowed down at appropriate time with window
                position.x = position.x + oldXSpeed * (Time.deltaTime * slowTimeScale);
                position.y = position.y + oldYSpeed * (Time.deltaTime * slowTimeScale);
            } else {
                // Change the x position of the enemy by appropriate time
                position.x = position.x + oldXSpeed * Time.deltaTime;
                position.y = position.y + oldYSpeed * Time.deltaTime;
            }

            transform.position = position;
        }
    }

    // Function that drops a mine on a random timer of 3.0-8.0 seconds
    private void DropMine() {
        //Mine drop timer
        if (dropTimer <= 0) {
            if (!GetComponent<PostWaveMovement>().postWaveMoving) {
                if (gameManager.GetComponent<TimeManager>().slowedDown) {
                    pauseTimer -= Time.deltaTime * slowTimeScale;
                } else {
                    pauseTimer -= Time.deltaTime;
                }
            }
            if (pauseTimer <= 0) {
                audioManager.GetComponent<PlayEnemyLayingMineSound>().playSound = true;

                Instantiate(mine, transform.position, Quaternion.Euler(0, 0, 45));
                // The new drop time lets movement resume on the next frame.
                dropTimer = Random.Range(MIN_DROP_TIME, MAX_DROP_TIME);
            }
        }
        if (!GetComponent<PostWaveMovement>().postWaveMoving) {
            if (gameManager.GetComponent<TimeManager>().slowedDown) {
                dropTimer -= Time.deltaTime * slowTimeScale;
            } else {
                dropTimer -= Time.deltaTime;
            }

        }
    }

    // Trigger enter for checking each side of the playfield
    private void OnTriggerEnter2D(Collider2D col) {
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield) {
            // Hitting a wall postpones the next random target by 4 to 6 seconds so the bounce is
            // not undone at once.
            if (col.gameObject.tag == "Boundry") {
                changeTime = Random.Range(MIN_CHANGE_TIME, MAX_CHANGE_TIME);
            }
            // Target and current speed are set together so easing does not pull the enemy back
            // toward the wall; Abs keeps repeated triggers from flipping it back.
            if (col.gameObject.name == "LeftBoundry") {
                oldXSpeed = Mathf.Abs(oldXSpeed);
                randomXSpeed = oldXSpeed;
            } else if (col.gameObject.name == "RightBoundry") {
                oldXSpeed = Mathf.Abs(oldXSpeed) * -1;
                randomXSpeed = oldXSpeed;
            } else if (col.gameObject.name == "TopBoundry") {
                oldYSpeed = Mathf.Abs(oldYSpeed) * -1;
                randomYSpeed = oldYSpeed;
            } else if (col.gameObject.name == "BottomBoundry") {
                oldYSpeed = Mathf.Abs(oldYSpeed);
                randomYSpeed = oldYSpeed;
            }
            if (col.gameObject.tag == "Bumper") {
                // A bumper forces a new random target on the next move.
                changeTime = 0;
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Wanders at a fixed diagonal speed, stops when its random 2 to 5 second shot timer runs out,
/// charges for 0.75 seconds, then fires four bullets along the axes.
/// </summary>
public class EnemyFourwayShooter : MonoBehaviour {
    // Preload player object
    private GameObject player;

    // Preload bullet gameobject prefab
    public GameObject bullet;
    //Preload game manager game object
    private GameObject gameManager;

    //Pause before firing variables
    private float pauseTimer = MAX_PAUSE_TIME;
    private const float MAX_PAUSE_TIME = 0.75f;
    private const float SECOND_THIRD_SHOT_PAUSE = 0.3f;

    // Shot count varible so mutiple shots can be fired in a burst
    private int shotCount = 0;

    // Shot timer variables
    private float shotTimer = MAX_SHOT_TIME;
    private const float MIN_SHOT_TIME = 2f;
    private const float MAX_SHOT_TIME = 5f;

    //Variables for random speed generation
    private float randomXSpeed;
    private float randomYSpeed;
    private float oldXSpeed;
    private float oldYSpeed;
    private const float MAX_CHANGE_TIME = 6f;
    private const float MIN_CHANGE_TIME = 4f;
    private float changeTime;
    //Rigidbody for enemy
    private Rigidbody2D rb;
    //Speed variables
    private const float MAX_SPEED = 1.5f;
    private const float MIN_SPEED = 0.5f;
    private float xSpeed;
    private float ySpeed;
    private float originalXSpeed;
    private float originalYSpeed;
    //bullet speed variable for adjusting how fast bullets shoot of the enemy
    private float bulletSpeed = 2;

    private float slowTimeScale = 0.4f;


    // Listing for sounds
    private GameObject audioManager;

    // Start is called before the first frame update
    void Start() {
        // Initalize audio manager
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");

        // Look for player object
        player = GameObject.FindGameObjectWithTag("Player");

        // Find the game manager game object
        gameManager = GameObject.FindGameObjectWithTag("GameManager");

        // Get the rigidbody for motion of the enemy
        rb = GetComponent<Rigidbody2D>();
        //Get random shot timer
        shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);

        //Create random speeds and get initial speeds
        while ((xSpeed > -MIN_SPEED && xSpeed < MIN_SPEED) || (ySpeed > -MIN_SPEED && ySpeed < MIN_SPEED)) {
            xSpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
            ySpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
        }
        // Both speeds start at 0, so the loop always runs at least once; each axis ends between
        // 0.5 and 1.5 in size.
        originalXSpeed = xSpeed;
        originalYSpeed = ySpeed;
    }

    // Update is called once per frame
    void Update() {
        if (GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !GetComponent<MoveEnemyIntoArena>().continueStraightMovement
                && !GetComponent<PostWaveMovement>().postWaveMoving && !GetComponent<BounceOffBumper>().beenBumped) {
            // Movement stops once the shot timer runs out, so the enemy stands still while
            // charging.
            if (shotTimer > 0) {
                MoveEnemy();
            }
            Shoot();
        } else if (GetComponent<PostWaveMovement>().postWaveMoving && pauseTimer < MAX_PAUSE_TIME) {
            // A charge already under way when post-wave movement starts is cut short: zero on both
            // timers makes Shoot fire this frame.
            shotTimer = 0;
            pauseTimer = 0;
            Shoot();
        }
        // While angry, both timers are zeroed every frame, so a burst fires on every frame the
        // flag stays set.
        if (GetComponent<AngerManagement>().angry) {
            shotTimer = 0;
            pauseTimer = 0;
            Shoot();
        }
        if (shotTimer > 0) {
            GetComponent<AnimationManager>().movingSpeed = originalXSpeed;
            GetComponent<AnimationManager>().chargingAttack = false;
        }
        // The exact comparison holds only while pauseTimer sits at its reset value, which is the
        // frame the shot timer runs out; the charging flag then stays set until the shot.
        if (shotTimer <= 0 && pauseTimer == MAX_PAUSE_TIME) {
            GetComponent<AnimationManager>().movingSpeed = 0;
            GetComponent<AnimationManager>().chargingAttack = true;
        }
        // Reset after every shot, including the angry and post-wave ones, so the next charge
        // starts at the full 0.75 seconds.
        if (pauseTimer <= 0) {
            pauseTimer = MAX_PAUSE_TIME;
        }
    }

    // Function to move enemy after player fires their wave
    private void MoveEnemy() {
        Vector2 position = transform.position;

        if (gameManager.GetComponent<TimeManager>().slowedDown) {
            // Change the x position of the enemy while the game is slowed down at appropriate time with window
            position.x = position.x + originalXSpeed * (Time.deltaTime * slowTimeScale);
            position.y = position.y + originalYSpeed * (Time.deltaTime * slowTimeScale);
        } else {
            // Change the x position of the enemy by appropriate time
            position.x = position.x + originalXSpeed * Time.deltaTime;
            position.y = position.y + originalYSpeed * Time.deltaTime;
        }

        transform.position = position;
    }

    // Function to shoot at player
    private void Shoot() {
        //Delay between firing so player can anticipate
        if (shotTimer <= 0) {
            // In slow motion the 0.75 second charge lasts about 1.9 seconds.
            if (gameManager.GetComponent<TimeManager>().slowedDown) {
                pauseTimer -= Time.deltaTime * slowTimeScale;
            } else {
                pauseTimer -= Time.deltaTime;
            }
            if (pauseTimer <= 0) {
                audioManager.GetComponent<PlayEnemyAttackSound>().playSound = true;

                // Each bullet gets speed on one axis only; the other keeps the value the prefab's
                // BulletBehavior holds.
                for (int i = 0; i < 4; i++) {
                    if (shotCount < 1) {

                        GetComponent<AnimationManager>().chargingAttack = false;
                        GetComponent<AnimationManager>().attacking = true;
                        GameObject newBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                        if (i == 0) {
                            // Shoot to the right
                            newBullet.GetComponent<BulletBehavior>().xSpeed = bulletSpeed;
                        } else if (i == 1) {
                            // Shoot to the left
                            newBullet.GetComponent<BulletBehavior>().xSpeed = -bulletSpeed;
                        } else if (i == 2) {
                            // Shoot up
                            newBullet.GetComponent<BulletBehavior>().ySpeed = bulletSpeed;
                        } else if (i == 3) {
                            // Shoot down
                            newBullet.GetComponent<BulletBehavior>().ySpeed = -bulletSpeed;
                        }

                    }
                }
                // A new delay is drawn only after firing, and it counts down below only while no
                // post-wave movement is under way.
                shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);
            }
        }
        if (!GetComponent<PostWaveMovement>().postWaveMoving) {
            if (gameManager.GetComponent<TimeManager>().slowedDown) {
                shotTimer -= Time.deltaTime * slowTimeScale;
            } else {
                shotTimer -= Time.deltaTime;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col) {
        // Only bounce if you have entered the playfield
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield) {
            // Reverse the x or y value of the speed when colliding with the boundry walls
            if (col.gameObject.tag == "Boundry") {
                GetComponent<WallCollisionCheck>().wallCollision = true;
            }
            // Abs points the speed away from the wall instead of flipping it, so a repeated
            // trigger on the same wall cannot turn the enemy back into it.
            Vector2 newVelocity = rb.velocity;
            // Check the name of the boundry being collided with to determine wether to 
            //reverse the x or y value
            if (col.gameObject.name == "LeftBoundry") {
                newVelocity.x = Mathf.Abs(newVelocity.x);
                if (originalXSpeed < 0) {
                    originalXSpeed = Mathf.Abs(originalXSpeed);
                }
            } else if (col.gameObject.name == "RightBoundry") {
                newVelocity.x = Mathf.Abs(newVelocity.x) * -1;
                if (originalXSpeed > 0) {
                    originalXSpeed = originalXSpeed * -1;
                }
            } else if (col.gameObject.name == "TopBoundry") {
                newVelocity.y = Mathf.Abs(newVelocity.y) * -1;
                if (originalYSpeed > 0) {
                    originalYSpeed = originalYSpeed * -1;
                }
            } else if (col.gameObject.name == "BottomBoundry") {
                newVelocity.y = Mathf.Abs(newVelocity.y);
                if (originalYSpeed < 0) {
                    originalYSpeed = Mathf.Abs(originalYSpeed);
                }
            }
            rb.velocity = newVelocity;
        }
    }
}

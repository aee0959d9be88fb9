using UnityEngine;

/// <summary>
/// Drifts at a fixed diagonal speed, bounces off the arena walls, and bursts into four bullets when
/// hit by a wave or explosion.
/// </summary>
public class EnemyExploder : MonoBehaviour {
    // Preload bullet to make it easier to create more bullets later
    public GameObject bullet;

    // Rigid body and speed variables for movegin the enemy
    private Rigidbody2D rb;
    private float xSpeed;
    private float ySpeed;
    private float originalXSpeed;
    private float originalYSpeed;
    //bullet speed variable for adjusting how fast bullets explode off the enemy
    private float bulletSpeed = 3.5f;

    //Variables for the random speed on instantiation of the enemy
    private const float MIN_SPEED = 0.5f;
    private const float MAX_SPEED = 1.5f;

    private float slowTimeScale = 0.4f;

    // Manager gameobject references
    private GameObject gameManager;
    private GameObject audioManager;

    // Start is called before the first frame update
    void Start() {
        // Get rigidbody on start
        rb = GetComponent<Rigidbody2D>();

        //Get the game manager's game object on start
        gameManager = GameObject.FindGameObjectWithTag("GameManager");

        audioManager = GameObject.FindGameObjectWithTag("AudioManager");

        //Generate a random speed for the X and Y Axis
        while ((xSpeed > -MIN_SPEED && xSpeed < MIN_SPEED) || (ySpeed > -MIN_SPEED && ySpeed < MIN_SPEED)) {
            xSpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
            ySpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
        }
        // Both speeds start at 0, so the loop above always runs at least once; it keeps each axis
        // between 0.5 and 1.5 in size, either sign.
        originalXSpeed = xSpeed;
        originalYSpeed = ySpeed;
    }

    // Update is called once per frame
    void Update() {
        // Move enemy only after it enters the playfield(after the wave). Don't move if you have bumped off a bumper first
        if (GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !GetComponent<MoveEnemyIntoArena>().continueStraightMovement
                && !GetComponent<PostWaveMovement>().postWaveMoving && !GetComponent<BounceOffBumper>().beenBumped) {
            MoveEnemy();
        }
        // The animation gets the negated horizontal speed, so it flips whenever a left or right
        // wall reverses originalXSpeed.
        GetComponent<AnimationManager>().movingSpeed = -originalXSpeed;
    }

    private void MoveEnemy() {
        if (!GetComponent<PostWaveMovement>().postWaveMoving && !GetComponent<BounceOffBumper>().beenBumped) {
            Vector2 position = transform.position;

            // Slow motion scales movement by 0.4: at 1.5 units per second the enemy covers 0.6 per
            // second instead.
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
    }

    private void OnTriggerEnter2D(Collider2D col) {
        // Only bounce if you have entered the playfield
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield) {
            // Reverse the x or y value of the speed when colliding with the boundry walls
            if (col.gameObject.tag == "Boundry") {
                GetComponent<WallCollisionCheck>().wallCollision = true;
            }
            // Abs points the new direction away from the wall instead of flipping it, so a second
            // trigger on the same wall cannot send the enemy back into it. Position moves by the
            // original speeds, so those are turned along with the body's velocity.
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

            // Wave and explosion hits are handled only once the enemy is inside the playfield,
            // because this check sits inside the enteredPlayfield block.
            if (col.gameObject.tag == "Wave" || col.gameObject.tag == "Explosion") {
                // Range(1, 3) returns 1 or 2, so the diagonal and straight patterns are equally
                // likely.
                if (Random.Range(1, 3) == 1) {
                    for (int i = 0; i < 4; i++) {
                        // Diagonal bullets move 3.5 on both axes, about 4.95 in total, faster than
                        // the 3.5 of the straight ones.
                        GameObject newBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                        if (i == 0) {
                            // Shoot diagonally right and up
                            newBullet.GetComponent<BulletBehavior>().xSpeed = bulletSpeed;
                            newBullet.GetComponent<BulletBehavior>().ySpeed = bulletSpeed;
                        } else if (i == 1) {
                            // Shoot diagonally left and up
                            newBullet.GetComponent<BulletBehavior>().xSpeed = -bulletSpeed;
                            newBullet.GetComponent<BulletBehavior>().ySpeed = bulletSpeed;
                        } else if (i == 2) {
                            // Shoot diagonally right and down
                            newBullet.GetComponent<BulletBehavior>().xSpeed = bulletSpeed;
                            newBullet.GetComponent<BulletBehavior>().ySpeed = -bulletSpeed;
                        } else if (i == 3) {
                            // Shoot diagonally left and down
                            newBullet.GetComponent<BulletBehavior>().xSpeed = -bulletSpeed;
                            newBullet.GetComponent<BulletBehavior>().ySpeed = -bulletSpeed;
                        }
                    }
                } else {
                    for (int i = 0; i < 4; i++) {
                        GameObject newBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                        if (i == 0) {
                            // Shoot to the right
                            newBullet.GetComponent<BulletBehavior>().xSpeed = bulletSpeed;
                            newBullet.GetComponent<BulletBehavior>().ySpeed = 0;
                        } else if (i == 1) {
                            // Shoot to the left
                            newBullet.GetComponent<BulletBehavior>().xSpeed = -bulletSpeed;
                            newBullet.GetComponent<BulletBehavior>().ySpeed = 0;
                        } else if (i == 2) {
                            // Shoot down
                            newBullet.GetComponent<BulletBehavior>().xSpeed = 0;
                            newBullet.GetComponent<BulletBehavior>().ySpeed = -bulletSpeed;
                        } else if (i == 3) {
                            // Shoot up
                            newBullet.GetComponent<BulletBehavior>().xSpeed = 0;
                            newBullet.GetComponent<BulletBehavior>().ySpeed = bulletSpeed;
                        }
                    }
                }

                audioManager.GetComponent<PlayEnemySmallExplosionSound>().playSound = true;
                Destroy(gameObject);
            }
            rb.velocity = newVelocity;
        }
    }
}

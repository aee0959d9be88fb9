/*
 * Moves an enemy that wanders with eased, randomly changing velocity and periodically releases
 * three randomly aimed bullets at once. Update checks the entry, post-wave and bumper components,
 * calls MoveEnemy only while shotTimer is positive, and calls Shoot on every frame. shotTimer
 * counts the wandering phase. After it expires, pauseTimer counts a 0.75 s charge before the
 * volley, and Update restores pauseTimer afterwards. While TimeManager reports slowed time, every
 * timer and position step is multiplied by slowTimeScale.
 */
using UnityEngine;

public class EnemyRandomThreewayShooter : MonoBehaviour 
{
    private GameObject player;
    public GameObject bullet;

    private float slowTimeScale = 0.4f;

    private const float MAX_PAUSE_TIME = 0.75f; //Seconds
    /// <summary>
    /// Stays at MAX_PAUSE_TIME until a charge starts, which the post-wave branch of Update checks.
    /// </summary>
    private float pauseTimer = MAX_PAUSE_TIME;

    private const float MIN_SHOT_TIME = 2; //Seconds
    private const float MAX_SHOT_TIME = 5; //Seconds
    private float shotTimer = MAX_SHOT_TIME;

    private float randomXSpeed;
    private float randomYSpeed;

    private float oldXSpeed;
    private float oldYSpeed;

    private const float MAX_CHANGE_TIME = 4f; //Seconds
    private const float MIN_CHANGE_TIME = 2f; //Seconds
    /// <summary>
    /// Begins at 0, so a target is chosen on the first MoveEnemy call.
    /// </summary>
    private float changeTime;

    public const float MIN_SPEED = -1.5f;
    public const float MAX_SPEED = 1.5f;
    public const float MIN_BULLET_SPEED = -2;
    public const float MAX_BULLET_SPEED = 2;
    private const float BULLET_SPEED_BOUNDS = 0.5f;

    private GameObject gameManager;
    private GameObject audioManager;

	void Start () 
	{
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
        player = GameObject.FindGameObjectWithTag("Player");
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);
	}
	
    void Update()
    {
        if (GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true && GetComponent<MoveEnemyIntoArena>().continueStraightMovement == false && 
			GetComponent<PostWaveMovement>().postWaveMoving == false && GetComponent<BounceOffBumper>().beenBumped == false) {
            if (shotTimer > 0)
            {
                MoveEnemy();
            }
            Shoot();
        }
        else if (GetComponent<PostWaveMovement>().postWaveMoving == true && pauseTimer < MAX_PAUSE_TIME)
        {
            // Post-wave movement began during a charge, so both timers are zeroed and the volley
            // fires on this frame.
            shotTimer = 0;
            pauseTimer = 0;
            Shoot();
        }

        // Unlike the timers, nothing else here waits on the player, so only the lookup is retried.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        // Forcing both timers to zero fires a volley on every frame the enemy stays angry.
        if(GetComponent<AngerManagement>().angry == true) { //Attack when angry
            shotTimer = 0;
            pauseTimer = 0;
            Shoot();
        }

        // The animation speed is the negated horizontal drift. The last of these three independent
        // checks resets pauseTimer after a volley, so it must come after Shoot.
        if (shotTimer > 0) {//Moving state
            GetComponent<AnimationManager>().movingSpeed = -oldXSpeed;
            GetComponent<AnimationManager>().chargingAttack = false;
        } if(shotTimer <= 0) { //Charging state
            GetComponent<AnimationManager>().movingSpeed = 0;
            GetComponent<AnimationManager>().chargingAttack = true;
        } if (pauseTimer <= 0) { //Attack state
            pauseTimer = MAX_PAUSE_TIME;
            GetComponent<AnimationManager>().chargingAttack = false;
            GetComponent<AnimationManager>().attacking = true;
        }
        
    }
    
    private void MoveEnemy()
    {
        if (GetComponent<PostWaveMovement>().postWaveMoving == false) {
            Vector2 enemyPos = transform.position;
            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
                changeTime -= Time.deltaTime * slowTimeScale;
            else
                changeTime -= Time.deltaTime;
            if (changeTime <= 0)
            {
                // Draws are repeated while inside (-0.25, 0.25): 0.1 is redrawn, while 0.4 is kept
                // as a target.
                do
                {
                    randomXSpeed = Random.Range(MIN_SPEED, MAX_SPEED);
                } while (randomXSpeed < 0.25 && randomXSpeed > -0.25);
                do
                {
                    randomYSpeed = Random.Range(MIN_SPEED, MAX_SPEED);
                } while (randomYSpeed < 0.25 && randomYSpeed > -0.25);

                changeTime = Random.Range(MIN_CHANGE_TIME, MAX_CHANGE_TIME);
            }
            // Easing runs while either axis differs from its target.
            if (oldXSpeed != randomXSpeed || oldYSpeed != randomYSpeed)
            {
                if (gameManager.GetComponent<TimeManager>().slowedDown == true)
                {
                    // Each frame moves the current speed a deltaTime fraction toward the target:
                    // from 0 toward 1.0 with dt 0.02, oldXSpeed becomes 0.02.
                    oldXSpeed = Mathf.Lerp(oldXSpeed, randomXSpeed, 1 * (Time.deltaTime * slowTimeScale));
                    oldYSpeed = Mathf.Lerp(oldYSpeed, randomYSpeed, 1 * (Time.deltaTime * slowTimeScale));
                }
                else
                {
                    oldXSpeed = Mathf.Lerp(oldXSpeed, randomXSpeed, 1 * Time.deltaTime);
                    oldYSpeed = Mathf.Lerp(oldYSpeed, randomYSpeed, 1 * Time.deltaTime);
                }

            }
            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
            {
                enemyPos.x += oldXSpeed * (Time.deltaTime * slowTimeScale);
                enemyPos.y += oldYSpeed * (Time.deltaTime * slowTimeScale);
            }
            else
            {
                enemyPos.x += oldXSpeed * Time.deltaTime;
                enemyPos.y += oldYSpeed * Time.deltaTime;
            }
            transform.position = enemyPos;
        }
    }

    /// <summary>
    /// While shotTimer is at or below zero, pauseTimer counts down. When it too reaches zero, three
    /// bullets are spawned together and a new 2–5 s shotTimer is drawn.
    /// </summary>
    private void Shoot()
    {
        if (shotTimer <= 0)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
                pauseTimer -= Time.deltaTime * slowTimeScale;
            else
                pauseTimer -= Time.deltaTime;
            if (pauseTimer <= 0)
            {
                audioManager.GetComponent<PlayEnemyAttackSound>().playSound = true;

                // The loop runs three times, so each attack fires three bullets, each with its own
                // random direction.
                for(int i = 0; i < 3; i++)
                {
                    float tempXSpeed = 0;
                    float tempYSpeed = 0;
                    GameObject tempBullet = Instantiate(bullet, transform.position, Quaternion.Euler(0, 0, 0));
                    // Starting from 0 forces at least one draw. Any pair with a component within
                    // ±0.5, such as (-1.4, 0.2), is redrawn, so no bullet is slow or nearly
                    // axis-aligned.
                    while (tempXSpeed <= BULLET_SPEED_BOUNDS && tempXSpeed >= -BULLET_SPEED_BOUNDS || tempYSpeed <= BULLET_SPEED_BOUNDS && tempYSpeed >= -BULLET_SPEED_BOUNDS) {
                        tempXSpeed = Random.Range(MIN_BULLET_SPEED, MAX_BULLET_SPEED);
                        tempYSpeed = Random.Range(MIN_BULLET_SPEED, MAX_BULLET_SPEED);
                    }
                    tempBullet.GetComponent<BulletBehavior>().xSpeed = tempXSpeed;
                    tempBullet.GetComponent<BulletBehavior>().ySpeed = tempYSpeed;
                }

                // Drawn once per volley, after all three bullets exist.
                shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);
            }
        }
        if (GetComponent<PostWaveMovement>().postWaveMoving == false)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown == true) {
                shotTimer -= Time.deltaTime * slowTimeScale;
            }
            else
            {
                // This decrement also runs on the frame shotTimer was just redrawn.
                shotTimer -= Time.deltaTime;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true)
        {
            if (col.gameObject.tag == "Boundry") //Make sure that it has collided with a wall
            {
                // Postpones the next target change so the bounce below is not immediately
                // replaced.
                changeTime = Random.Range(MIN_CHANGE_TIME, MAX_CHANGE_TIME);
            }

            if (col.gameObject.name == "LeftBoundry") //Collided with left wall
            {
                oldXSpeed = Mathf.Abs(oldXSpeed);
                // Matching the target to the flipped speed keeps the easing from reversing the
                // bounce.
                randomXSpeed = oldXSpeed;
            }
            else if (col.gameObject.name == "RightBoundry") //Collided with right wall
            {
                oldXSpeed = Mathf.Abs(oldXSpeed) * -1;
                randomXSpeed = oldXSpeed;
            }
            else if (col.gameObject.name == "TopBoundry") //Collided with upper wall
            {
                oldYSpeed = Mathf.Abs(oldYSpeed) * -1;
                randomYSpeed = oldYSpeed;
            }
            else if (col.gameObject.name == "BottomBoundry") //Collided with bottom wall
            {
                oldYSpeed = Mathf.Abs(oldYSpeed);
                randomYSpeed = oldYSpeed;
            }
            if (col.gameObject.tag == "Bumper") {
                // Zero makes MoveEnemy choose a new target on its next call.
                changeTime = 0;
            }
        }
    }
}

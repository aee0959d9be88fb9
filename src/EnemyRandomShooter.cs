/*
 * Moves an enemy in a drifting, randomly changing direction and makes it fire one randomly aimed
 * bullet at intervals. Update acts only when four other components allow it. It then calls
 * MoveEnemy while shotTimer is positive and calls Shoot on every frame. shotTimer times the
 * wandering phase. At zero, pauseTimer times a 0.75 s charge, after which Shoot fires and draws a
 * new shotTimer, and Update restores pauseTimer. All timers and movement run at slowTimeScale
 * while the GameManager's TimeManager reports slowed time.
 */
using UnityEngine;

public class EnemyRandomShooter : MonoBehaviour {

    private GameObject player;
    public GameObject bullet;

    private float slowTimeScale = 0.4f;

    private const float MAX_PAUSE_TIME = 0.75f; //Seconds
    /// <summary>
    /// Counts down only while shotTimer is at or below zero, so any value under MAX_PAUSE_TIME
    /// means a charge is in progress.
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
    /// Starts at 0, so the first MoveEnemy call picks a drift target at once.
    /// </summary>
    private float changeTime;

    public const float MIN_SPEED = -1.5f;
    public const float MAX_SPEED = 1.5f;
    public const float MIN_BULLET_SPEED = -2;
    public const float MAX_BULLET_SPEED = 2;
    private const float BULLET_SPEED_BOUNDS = 0.5f;

    private GameObject gameManager;
    private GameObject audioManager;

	void Start () {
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
            // Reached only when post-wave movement starts mid-charge. Zeroing both timers makes
            // the Shoot call below fire this frame instead of leaving the charge unfinished.
            shotTimer = 0;
            pauseTimer = 0;
            Shoot();
        }

        // While no object tagged Player exists, both timers are held at fresh values, so no attack
        // builds up.
        if (player == null)
        {
            shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);
            pauseTimer = MAX_PAUSE_TIME;

            player = GameObject.FindGameObjectWithTag("Player");
        }


        // Zeroing both timers makes Shoot fire at once. Since this repeats on every frame the
        // enemy is angry, it fires a bullet on each of those frames.
        if(GetComponent<AngerManagement>().angry == true) { //Attack when angry
            shotTimer = 0;
            pauseTimer = 0;
            Shoot();
        }

        // These are three separate ifs. On a firing frame pauseTimer is at or below zero, so the
        // last block restores it for the next charge. It must run after Shoot for that to happen.
        if (shotTimer > 0) {//Moving state
            GetComponent<AnimationManager>().movingSpeed = oldXSpeed;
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
                // Rejection sampling: a draw such as 0.3 lies inside (-0.75, 0.75) and is redrawn,
                // so neither axis of the target is near a stop.
                do
                {
                    randomXSpeed = Random.Range(MIN_SPEED, MAX_SPEED);
                } while (randomXSpeed < 0.75 && randomXSpeed > -0.75);
                do
                {
                    randomYSpeed = Random.Range(MIN_SPEED, MAX_SPEED);
                } while (randomYSpeed < 0.75 && randomYSpeed > -0.75);

                changeTime = Random.Range(MIN_CHANGE_TIME, MAX_CHANGE_TIME);
            }
            // Easing runs while either axis differs from its target; an axis that matches stays
            // as it is.
            if (oldXSpeed != randomXSpeed || oldYSpeed != randomYSpeed)
            {
                if(gameManager.GetComponent<TimeManager>().slowedDown == true)
                {
                    // Using frame time as t closes that fraction of the gap each frame. Easing
                    // from 0 toward 1.2 at dt 0.02 gives 0.024, so the enemy turns smoothly.
                    oldXSpeed = Mathf.Lerp(oldXSpeed, randomXSpeed, 1 * (Time.deltaTime * slowTimeScale));
                    oldYSpeed = Mathf.Lerp(oldYSpeed, randomYSpeed, 1 * (Time.deltaTime * slowTimeScale));
                } else
                {
                    oldXSpeed = Mathf.Lerp(oldXSpeed, randomXSpeed, 1 * Time.deltaTime);
                    oldYSpeed = Mathf.Lerp(oldYSpeed, randomYSpeed, 1 * Time.deltaTime);
                }

            }
            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
            {
                enemyPos.x += oldXSpeed * (Time.deltaTime * slowTimeScale);
                enemyPos.y += oldYSpeed * (Time.deltaTime * slowTimeScale);
            } else
            {
                enemyPos.x += oldXSpeed * Time.deltaTime;
                enemyPos.y += oldYSpeed * Time.deltaTime;
            }
            transform.position = enemyPos;
        }
    }

    /// <summary>
    /// shotTimer keeps counting down unless post-wave movement is active, including on the frame it
    /// was just redrawn.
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

                float tempXSpeed = 0;
                float tempYSpeed = 0;
                GameObject tempBullet = Instantiate(bullet, transform.position, Quaternion.Euler(0, 0, 0));
                // Both speeds start at 0, so the loop draws at least once. It repeats while either
                // component lies within ±0.5: (1.2, 0.3) is redrawn, while (1.2, -0.9) is kept.
                while (tempXSpeed <= BULLET_SPEED_BOUNDS && tempXSpeed >= -BULLET_SPEED_BOUNDS || tempYSpeed <= BULLET_SPEED_BOUNDS && tempYSpeed >= -BULLET_SPEED_BOUNDS) {
                    tempXSpeed = Random.Range(MIN_BULLET_SPEED, MAX_BULLET_SPEED);
                    tempYSpeed = Random.Range(MIN_BULLET_SPEED, MAX_BULLET_SPEED);
                }
                tempBullet.GetComponent<BulletBehavior>().xSpeed = tempXSpeed;
                tempBullet.GetComponent<BulletBehavior>().ySpeed = tempYSpeed;

                shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);
            }
        }
        if (GetComponent<PostWaveMovement>().postWaveMoving == false)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown == true) {
                shotTimer -= Time.deltaTime * slowTimeScale;
            } else {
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
                // A fresh change interval after a wall hit stops a new random target from
                // overriding the bounce straight away.
                changeTime = Random.Range(MIN_CHANGE_TIME, MAX_CHANGE_TIME);
            }

            if (col.gameObject.name == "LeftBoundry") //Collided with left wall
            {
                oldXSpeed = Mathf.Abs(oldXSpeed);
                // Making the target equal the flipped speed stops the easing in MoveEnemy from
                // steering back into the wall.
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
                // Zero makes the next MoveEnemy call draw a new target immediately.
                changeTime = 0;
            }
        }
    }
}

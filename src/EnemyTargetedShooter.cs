using UnityEngine;

public class EnemyTargetedShooter : MonoBehaviour
{
    //PRIVATE
    private GameObject player;
    private float randomXSpeed;
    private float randomYSpeed;
    private float oldXSpeed;
    private float oldYSpeed;
    private Rigidbody2D rb;
    private GameObject gameManager;
    private GameObject audioManager;

    //PRIVATE CONST
    private const float MAX_PAUSE_TIME = 1;
    private const float MIN_SHOT_TIME = 3;
    private const float MAX_SHOT_TIME = 6;
    private const float MAX_CHANGE_TIME = 6;
    private const float MIN_CHANGE_TIME = 4;

    private float changeTime;
    private const float MAX_SPEED = 1.5f;
    private const float MIN_SPEED = 0.5f;

    //SERIALIZED
    public GameObject bullet;

    //PRIVATE (SPEED)
    private float xSpeed;
    private float ySpeed;
    private float originalXSpeed;
    private float originalYSpeed;

    //EXTRA
    private float bulletSpeed = 2.5f;
    private float pauseTimer = MAX_PAUSE_TIME;
    private float shotTimer = MAX_SHOT_TIME;
    private float slowTimeScale = .4f;


    // Use this for initialization
    void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
        player = GameObject.FindGameObjectWithTag("Player");
        rb = GetComponent<Rigidbody2D>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager");

        // Staggers the first shot between 3 and 6 seconds so a group spawned together does not
        // fire in unison.
        shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);

        //These loops are necessary just in case the enemy randomly gets speeds too close to 0, and the randomizer after a change wont do
        //ANYTHING because it's not high enough.
        while ((xSpeed > -MIN_SPEED && xSpeed < MIN_SPEED) || (ySpeed > -MIN_SPEED && ySpeed < MIN_SPEED))
        {
            xSpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
            ySpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
        }

        // MoveEnemy and the wall bounces use only these copies; xSpeed and ySpeed are not read
        // after this.
        originalXSpeed = xSpeed;
        originalYSpeed = ySpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // Only moves and fires once it has crossed into the arena and no entry drift, post-wave
        // movement or bumper knockback is in control.
        if (GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !GetComponent<MoveEnemyIntoArena>().continueStraightMovement
            && !GetComponent<PostWaveMovement>().postWaveMoving && !GetComponent<BounceOffBumper>().beenBumped)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            if (shotTimer > 0)
            {
                MoveEnemy();
            }
            Shoot();
        }
        else if (GetComponent<PostWaveMovement>().postWaveMoving && pauseTimer < MAX_PAUSE_TIME)
        {
            shotTimer = 0;
            pauseTimer = 0;
            Shoot();
        }
        // With no player, both timers are reset so a full delay runs again once a player is found.
        if (player == null)
        {
            shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);
            pauseTimer = MAX_PAUSE_TIME;
            player = GameObject.FindGameObjectWithTag("Player");
        }
        // An angry enemy skips its shot delay and fires again each time its pause runs out.
        if (this.GetComponent<AngerManagement>().angry)
        {
            shotTimer = 0;
            pauseTimer = 0;
            Shoot();
        }
        if (shotTimer > 0)
        {
            GetComponent<AnimationManager>().movingSpeed = originalXSpeed;
            GetComponent<AnimationManager>().chargingAttack = false;
        }
        if (shotTimer <= 0)
        {
            GetComponent<AnimationManager>().movingSpeed = 0;
            GetComponent<AnimationManager>().chargingAttack = true;
        }
        // Shoot resets pauseTimer to 1 after firing, so this branch only runs when that reset has
        // not happened yet.
        if (pauseTimer <= 0)
        {
            pauseTimer = MAX_PAUSE_TIME;
            GetComponent<AnimationManager>().chargingAttack = false;
            GetComponent<AnimationManager>().attacking = true;
        }
    }

    //moves the enemy every frame by the speed amount, applying time slow factor if needed
    void MoveEnemy()
    {
        Vector2 position = transform.position;
        // Under time slow the step shrinks to 40%; at 1.5 units per second and 60 fps that is 0.01
        // instead of 0.025 per frame.
        if (gameManager.GetComponent<TimeManager>().slowedDown)
        {
            position.x += (originalXSpeed * (Time.deltaTime * slowTimeScale));
            position.y += (originalYSpeed * (Time.deltaTime * slowTimeScale));
        }
        else
        {
            position.x += (originalXSpeed * Time.deltaTime);
            position.y += (originalYSpeed * Time.deltaTime);
        }

        transform.position = position;
    }

    //shoots a bullet based off of the location of the player
    void Shoot()
    {
        // Fires in two stages: shotTimer reaching zero starts a pause of up to 1 second, and the
        // bullet spawns when the pause ends.
        if (shotTimer <= 0 && player != null)
        {
            //keeps track of how long until it can shoot next + applies time slow factor if neccesary.
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                pauseTimer -= Time.deltaTime * slowTimeScale;
            }
            else
            {
                pauseTimer -= Time.deltaTime;
            }

            if (pauseTimer <= 0)
            {
                //Create a new bullet Instance from the Prefab
                audioManager.GetComponent<PlayEnemyAttackSound>().playSound = true;
                GameObject tempBullet = Instantiate(bullet, transform.position, Quaternion.Euler(0, 0, 0));
                if (gameManager.GetComponent<TimeManager>().slowedDown)
                {
                    shotTimer -= Time.deltaTime * slowTimeScale;
                }
                else
                {
                    //This makes sure that the enemy doesn't shoot again until the timer is up, so there isn't 1,234 bullets coming at once.
                    shotTimer -= Time.deltaTime;
                }

                //calculates the angle to shoot at in order to hit the player
                Vector2 norArrow = (player.transform.position - transform.position).normalized;

                tempBullet.GetComponent<BulletBehavior>().xSpeed = (norArrow.x) * bulletSpeed;
                tempBullet.GetComponent<BulletBehavior>().ySpeed = (norArrow.y) * bulletSpeed;

                // shotTimer was only nudged down above; this sets the real wait before the next
                // charge.
                shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);
            }
        }
        else if (player == null)
        {
            shotTimer = Random.Range(MIN_SHOT_TIME, MAX_SHOT_TIME);
            pauseTimer = MAX_PAUSE_TIME;
        }
        //This checks if the enemy should fire faster when it's moving slower
        if (rb.velocity.magnitude < 0.5f)
        {
            //Makes sure that the timer still activates during a time slow when it uses the timer for movement
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                shotTimer -= Time.deltaTime * slowTimeScale;
            }
            else
            {
                shotTimer -= Time.deltaTime;
            }
        }
    }

    //OnTriggerEnter2D causes the attached GameObject to swap directions when entering the trigger box
    void OnTriggerEnter2D(Collider2D col)
    {
        //gating this so it doesn't change direction when not needed (outside of playfield)
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield)
        {
            //lets the wall collision check know that this enemy has collided with a wall
            if (col.gameObject.tag == "Boundry")
            {
                //puts the enemy's wall check flag to true
                GetComponent<WallCollisionCheck>().wallCollision = true;
            }

            //sets a new velocity vector.
            Vector2 tempVel = rb.velocity;

            //this positions the enemy in the correct wall (so it doesn't hit the wall and move into it a little bit further)
            //changes the velocity accordingly (direction)
            //also changes the actual movement speed if needed (so they don't travel through walls after bouncing off of them a few times, because they are acting on their own direction
            //every logic step.
            if (col.gameObject.name == "LeftBoundry")
            {
                tempVel.x = Mathf.Abs(tempVel.x);

                if (originalXSpeed < 0)
                {
                    originalXSpeed = Mathf.Abs(originalXSpeed);
                }
            }
            else if (col.gameObject.name == "RightBoundry")
            {
                tempVel.x = Mathf.Abs(tempVel.x) * (-1);

                if (originalXSpeed > 0)
                {
                    originalXSpeed = -originalXSpeed;
                }
            }
            else if (col.gameObject.name == "TopBoundry")
            {
                tempVel.y = Mathf.Abs(tempVel.y) * (-1);

                if (originalYSpeed > 0)
                {
                    originalYSpeed = -originalYSpeed;
                }
            }
            else if (col.gameObject.name == "BottomBoundry")
            {
                tempVel.y = Mathf.Abs(tempVel.y);

                if (originalYSpeed < 0)
                {
                    originalYSpeed = Mathf.Abs(originalYSpeed);
                }
            }

            //sets the rigidbody's velocity to the newly changed velocity.
            rb.velocity = tempVel;
        }
    }

    //this just lets us know this this enemy is no longer in a wall
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Boundry")
        {
            //puts the enemy's wall check flag to false
            GetComponent<WallCollisionCheck>().wallCollision = false;
        }
    }
}

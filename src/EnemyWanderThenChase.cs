using UnityEngine;

public class EnemyWanderThenChase : MonoBehaviour
{
    //PRIVATE
    private GameObject player;
    private float xSpeed;
    private float ySpeed;
    private float originalXSpeed;
    private float originalYSpeed;
    private float chaseSpeed = 3;
    private Rigidbody2D rb;

    //PUBLIC
    public bool chasing;

    //PRIVATE CONST
    private const float MIN_SPEED = 0.5f;
    private const float MAX_SPEED = 1.5f;

    //PRIVATE (BOOL)
    private bool hitBumper;
    private GameObject gameManager;
    private GameObject audioManager;

    //SERIALIZED
    public GameObject shell;

    //EXTRA
    private float slowTimeScale = .4f;


    // Use this for initialization
    void Start()
    {
        //Store the player game object by looking it up by tag
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
        player = GameObject.FindGameObjectWithTag("Player");
        gameManager = GameObject.FindGameObjectWithTag("GameManager");

        //These loops are necessary just in case the enemy randomly gets speeds too close to 0, and the randomizer after a change wont do
        //ANYTHING because it's not high enough.
        while ((xSpeed > -MIN_SPEED && xSpeed < MIN_SPEED) || (ySpeed > -MIN_SPEED && ySpeed < MIN_SPEED))
        {
            xSpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
            ySpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
        }

        originalXSpeed = xSpeed;
        originalYSpeed = ySpeed;

        //stores the rigid body 2d
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !GetComponent<MoveEnemyIntoArena>().continueStraightMovement)
        {
            // Wanders until hit by a "Wave" trigger, then chases; after a bumper hit, chasing
            // waits until the knockback speed has reached zero.
            if (!chasing && !GetComponent<BounceOffBumper>().beenBumped)
            {
                MoveEnemy();
            }
            else if (chasing && !hitBumper)
            {
                ChasePlayer();
            }
            else if (hitBumper && GetComponent<BounceOffBumper>().speed == 0)
            {
                hitBumper = false;
            }
        }
        if (!chasing)
        {
            // For the animation, the sign only shows facing; chaseSpeed / 8 gives 0.375 at the
            // starting speed of 3.
            GetComponent<AnimationManager>().movingSpeed = -originalXSpeed;
        }
        else
        {
            if (player != null)
            {
                //if it's left of the player, change to moving the opposite direction
                if (player.transform.position.x < transform.position.x)
                {
                    GetComponent<AnimationManager>().movingSpeed = chaseSpeed / 8f;
                }
                //else, revert it back to the default.
                else if (player.transform.position.x >= transform.position.x)
                {
                    GetComponent<AnimationManager>().movingSpeed = -chaseSpeed / 8f;
                }
            }
        }
    }

    //moves the enemy by its own speed every frame, applying time slow factor if needed
    void MoveEnemy()
    {
        if (!GetComponent<PostWaveMovement>().postWaveMoving && !GetComponent<BounceOffBumper>().beenBumped)
        {
            Vector2 position = transform.position;
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                position.x += originalXSpeed * (Time.deltaTime * slowTimeScale);
                position.y += originalYSpeed * (Time.deltaTime * slowTimeScale);
            }
            else
            {
                position.x += originalXSpeed * Time.deltaTime;
                position.y += originalYSpeed * Time.deltaTime;
            }

            transform.position = position;
        }
    }

    //moves towards the player, stops chasing if there is no player
    void ChasePlayer()
    {

        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (player != null)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                transform.position = Vector2.MoveTowards(transform.position, player.transform.position, chaseSpeed * (Time.deltaTime * slowTimeScale));
            }
            else
            {
                transform.position = Vector2.MoveTowards(transform.position, player.transform.position, chaseSpeed * Time.deltaTime);
            }
        }
        // If no player can be found, the enemy goes back to wandering with the speeds it had
        // before.
        if (player == null)
        {
            chasing = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //so it doesn't change directions when not needed (outside of playfield)
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield)
        {
            if (col.gameObject.tag == "Bumper")
            {
                hitBumper = true;
            }

            if (col.gameObject.tag == "Boundry")
            {
                //Puts the enemy's wall check flag to true - lets wall check know he's bumping into a wall
                GetComponent<WallCollisionCheck>().wallCollision = true;
            }

            //sets a new velocity (stored in a temporary vector)
            Vector2 tempVel = rb.velocity;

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

            // The first wave turns it into a chaser, leaves a shell and plays a sound; each wave
            // after that adds 0.1 to the chase speed, with no upper limit.
            if (col.gameObject.tag == "Wave")
            {
                if (!chasing)
                {
                    Instantiate(shell, transform.position, Quaternion.identity);
                    audioManager.GetComponent<PlayWandererChaserSound>().playSound = true;
                    chasing = true;
                }
                //if its already chasing, speed it up, but not too much
                else if (chasing)
                {
                    chaseSpeed += 0.1f;
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Boundry")
        {
            //puts the enemy's wall check flag to false
            GetComponent<WallCollisionCheck>().wallCollision = false;
        }
    }
}

using UnityEngine;

public class EnemyWanderer : MonoBehaviour {

    //PRIVATE
    private GameObject gameManager;

    //PRIVATE CONST
    private const float MAX_CHANGE_TIME = 6;
    private const float MIN_CHANGE_TIME = 4;
    public const float MIN_SPEED = -1.5f;
    public const float MAX_SPEED = 1.5f;

    //PRIVATE (SPEED)
    private float changeTime;
    private float randomXSpeed;
    private float randomYSpeed;
    private float oldXSpeed;
    private float oldYSpeed;

    //EXTRA
    private float slowTimeScale = .4f;


    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        //this is a wanderer, it wanders, doesn't chase, just wanders
        if (GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !GetComponent<MoveEnemyIntoArena>().continueStraightMovement
            && !GetComponent<PostWaveMovement>().postWaveMoving && !GetComponent<BounceOffBumper>().beenBumped)
        {
            GetComponent<AnimationManager>().movingSpeed = oldXSpeed;
            MoveEnemy();
        }
    }

    //moves the enemy, easing towards a new random speed every few seconds
    void MoveEnemy()
    {
        if (!GetComponent<BounceOffBumper>().beenBumped)
        {
            Vector2 position = transform.position;

            //slows their change rate time if the player wants it slowered
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                changeTime -= Time.deltaTime * slowTimeScale;
            }
            else
            {
                changeTime -= Time.deltaTime;
            }

            // changeTime starts at 0, so a target is picked on the first frame that moves.
            if (changeTime <= 0)
            {
                //get a new random speed
                do
                {
                    randomXSpeed = Random.Range(MIN_SPEED, MAX_SPEED);
                }
                while (randomXSpeed < (MAX_SPEED / 6) && randomXSpeed > -(MAX_SPEED / 6)); //this makes sure its not too close to 0
                do
                {
                    randomYSpeed = Random.Range(MIN_SPEED, MAX_SPEED);
                }
                while (randomYSpeed < (MAX_SPEED / 6) && randomYSpeed > -(MAX_SPEED / 6)); //this makes sure its not too close to 0

                //come up with a new change speed
                changeTime = Random.Range(MIN_CHANGE_TIME, MAX_CHANGE_TIME);
            }

            //slowly progress to the new speed
            if (oldXSpeed != randomXSpeed || oldYSpeed != randomYSpeed)
            {
                //takes the timeslow into account if its activated (again.)
                if (gameManager.GetComponent<TimeManager>().slowedDown)
                {
                    // Lerp by deltaTime closes about 1.7% of the gap per frame at 60 fps, so speed
                    // changes over a few seconds.
                    oldXSpeed = Mathf.Lerp(oldXSpeed, randomXSpeed, 1 * (Time.deltaTime * slowTimeScale));
                    oldYSpeed = Mathf.Lerp(oldYSpeed, randomYSpeed, 1 * (Time.deltaTime * slowTimeScale));
                }
                else
                {
                    oldXSpeed = Mathf.Lerp(oldXSpeed, randomXSpeed, 1 * (Time.deltaTime));
                    oldYSpeed = Mathf.Lerp(oldYSpeed, randomYSpeed, 1 * (Time.deltaTime));
                }
            }

            //update to the new position based on the new speed
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                position.x += oldXSpeed * (Time.deltaTime * slowTimeScale);
                position.y += oldYSpeed * (Time.deltaTime * slowTimeScale);
            }
            else
            {
                position.x += oldXSpeed * Time.deltaTime;
                position.y += oldYSpeed * Time.deltaTime;
            }

            transform.position = position;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield)
        {
            if (col.gameObject.tag == "Boundry")
            {
                GetComponent<WallCollisionCheck>().wallCollision = true;

                //Will change the direction it's pointing in (at random) whenever it can't go any further in the direction it's going.
                changeTime = UnityEngine.Random.Range(MIN_CHANGE_TIME, MAX_CHANGE_TIME);
            }

            //When the enemy is about to hit a Boundry, it changes its speed.
            if (col.gameObject.name == "LeftBoundry")
            {
                oldXSpeed = Mathf.Abs(oldXSpeed);
                randomXSpeed = oldXSpeed;
            }
            else if (col.gameObject.name == "RightBoundry")
            {
                oldXSpeed = Mathf.Abs(oldXSpeed) * (-1);
                randomXSpeed = oldXSpeed;
            }
            else if (col.gameObject.name == "TopBoundry")
            {
                oldYSpeed = Mathf.Abs(oldYSpeed) * (-1);
                randomYSpeed = oldYSpeed;
            }
            else if (col.gameObject.name == "BottomBoundry")
            {
                oldYSpeed = Mathf.Abs(oldYSpeed);
                randomYSpeed = oldYSpeed;
            }
            if (col.gameObject.tag == "Bumper")
            {
                // A bumper hit forces a new random target on the next frame.
                changeTime = 0;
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

/*
 * Slides an enemy in a fixed direction each frame until it has entered the playfield and a short
 * timer runs out. Both the movement and the timer run at 0.4 of the normal rate while the game
 * manager's TimeManager reports slowed time. Once LockEnemyInPlayfield flags entry,
 * movingToPlayfield is cleared. For an object named EnemyRover(Clone), the entry direction is also
 * copied to its EnemyPatroller if that still has an empty direction.
 */
using UnityEngine;

public class MoveEnemyIntoArena : MonoBehaviour
{
    private GameObject gameManager;
    /// <summary>
    /// Multiplier on deltaTime while slowed: at 60 fps a frame of about 0.0167 s counts as about
    /// 0.0067 s.
    /// </summary>
    private float slowTimeScale = 0.4f;

    private Rigidbody2D rb;
    private const float SPEED = 1.5f;

    /// <summary>
    /// Only "right", "left", "down" and "up" move the object; any other value leaves it still.
    /// </summary>
    public string movementDirection;

    public bool movingToPlayfield;
    public bool continueStraightMovement = true;

    /// <summary>
    /// Seconds of further straight travel after entry; it counts down only once entry is flagged.
    /// </summary>
    private float straightMovementTimer = 0.5f;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        if (continueStraightMovement)
        {
            Vector2 tempPos = transform.position;

            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                if (movementDirection == "right")
                    tempPos.x += SPEED * (Time.deltaTime * slowTimeScale);
                if (movementDirection == "left")
                    tempPos.x -= SPEED * (Time.deltaTime * slowTimeScale);
                if (movementDirection == "down")
                    tempPos.y -= SPEED * (Time.deltaTime * slowTimeScale);
                if (movementDirection == "up")
                    tempPos.y += SPEED * (Time.deltaTime * slowTimeScale);
            }
            else
            {
                if (movementDirection == "right")
                    tempPos.x += SPEED * Time.deltaTime;
                if (movementDirection == "left")
                    tempPos.x -= SPEED * Time.deltaTime;
                if (movementDirection == "down")
                    tempPos.y -= SPEED * Time.deltaTime;
                if (movementDirection == "up")
                    tempPos.y += SPEED * Time.deltaTime;
            }


            transform.position = tempPos;
        }

        //THe code beneath this line is for the movement direction given to the rover once it has entered the playfield.
        if (GetComponent<LockEnemyInPlayfield>().enteredPlayfield)
        {
            movingToPlayfield = false;

            if (straightMovementTimer >= 0)
            {
                if (gameManager.GetComponent<TimeManager>().slowedDown)
                    straightMovementTimer -= Time.deltaTime * slowTimeScale;
                else
                    straightMovementTimer -= Time.deltaTime;


                if (gameObject.name == "EnemyRover(Clone)")
                {
                    // Copies the direction only while the patroller's own is still empty, so later
                    // frames do not overwrite it.
                    if (gameObject.GetComponent<EnemyPatroller>().movementDirection == "")
                        gameObject.GetComponent<EnemyPatroller>().movementDirection = movementDirection;
                }
            }
            else
            {
                // Nothing here sets this back to true, so straight movement stays off from now on.
                continueStraightMovement = false;
            }

        }

    }


}

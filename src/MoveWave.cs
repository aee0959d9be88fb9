/*
 * Moves the wave a fixed distance per frame in one of eight compass directions, picked by public
 * flags. Every step is slower while the GameManager's TimeManager reports slowedDown. Start caches
 * the GameManager and works out the per-axis diagonal speed once. Update builds the new position
 * in a Vector2, so z becomes 0 when it is written back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveWave : MonoBehaviour
{
    /// <summary>
    /// Straight-line speed in units per second, before any slow-motion scaling.
    /// </summary>
    private float moveSpeed = 11.6f;

    //movement directions
    public bool up;
    public bool upRight;
    public bool right;
    public bool downRight;
    public bool down;
    public bool downLeft;
    public bool left;
    public bool upLeft;

    /// <summary>
    /// Step multiplier while slowed: 11.6 units per second becomes 4.64.
    /// </summary>
    private float slowTimeScale = 0.4f;
    private GameObject gameManager;
    private const float DIAG_OFFSET = 0.7071f; // 1 / sqrt(2)
    private float diagSpeed;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        // Per-axis diagonal speed is 11.6 × 0.7071 ≈ 8.20, so a diagonal step is about 8.20 × √2 ≈
        // 11.6 long, the same as a straight step.
        diagSpeed = moveSpeed * DIAG_OFFSET;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 newPosition = this.transform.position;

        // slowedDown is read every frame, so a change in slow motion applies from the next step.
        if (gameManager.GetComponent<TimeManager>().slowedDown)
        {
            // The flags are tested as an else-if chain in the order up, upRight, right, downRight,
            // down, downLeft, left, upLeft. Only the first set flag moves the wave, and with none
            // set these branches leave the position unchanged.
            if (up)
            {
                newPosition.y += moveSpeed * (Time.deltaTime * slowTimeScale);
            }
            else if (upRight)
            {
                newPosition.x += diagSpeed * (Time.deltaTime * slowTimeScale);
                newPosition.y += diagSpeed * (Time.deltaTime * slowTimeScale);
            }
            else if (right)
            {
                newPosition.x += moveSpeed * (Time.deltaTime * slowTimeScale);
            }
            else if (downRight)
            {
                newPosition.x += diagSpeed * (Time.deltaTime * slowTimeScale);
                newPosition.y -= diagSpeed * (Time.deltaTime * slowTimeScale);
            }
            else if (down)
            {
                newPosition.y -= moveSpeed * (Time.deltaTime * slowTimeScale);
            }
            else if (downLeft)
            {
                newPosition.x -= diagSpeed * (Time.deltaTime * slowTimeScale);
                newPosition.y -= diagSpeed * (Time.deltaTime * slowTimeScale);
            }
            else if (left)
            {
                newPosition.x -= moveSpeed * (Time.deltaTime * slowTimeScale);
            }
            else if (upLeft)
            {
                newPosition.x -= diagSpeed * (Time.deltaTime * slowTimeScale);
                newPosition.y += diagSpeed * (Time.deltaTime * slowTimeScale);
            }
        }
        else
        {
            // The same chain at full speed: at 60 frames per second a straight step is about 11.6
            // / 60 ≈ 0.19 units.
            if (up)
            {
                newPosition.y += moveSpeed * Time.deltaTime;
            }
            else if (upRight)
            {
                newPosition.x += diagSpeed * Time.deltaTime;
                newPosition.y += diagSpeed * Time.deltaTime;
            }
            else if (right)
            {
                newPosition.x += moveSpeed * Time.deltaTime;
            }
            else if (downRight)
            {
                newPosition.x += diagSpeed * Time.deltaTime;
                newPosition.y -= diagSpeed * Time.deltaTime;
            }
            else if (down)
            {
                newPosition.y -= moveSpeed * Time.deltaTime;
            }
            else if (downLeft)
            {
                newPosition.x -= diagSpeed * Time.deltaTime;
                newPosition.y -= diagSpeed * Time.deltaTime;
            }
            else if (left)
            {
                newPosition.x -= moveSpeed * Time.deltaTime;
            }
            else if (upLeft)
            {
                newPosition.x -= diagSpeed * Time.deltaTime;
                newPosition.y += diagSpeed * Time.deltaTime;
            }
        }

        this.transform.Translate(moveSpeed * newPosition.normalized * Time.deltaTime);
        this.transform.position = newPosition;
    }
}

/*
 * Drives an enemy's drift after a wave hit: each frame it moves by xSpeed and ySpeed, then slows
 * both toward zero and snaps them to zero once they are within ±0.5, with all rates scaled by 0.4
 * while the TimeManager reports slowed time. While warping is set, normal movement stops and
 * Warping fades the sprite out with its collider off, jumps to postWarpX/postWarpY, fades back in,
 * then re-enables the collider. Trigger contacts with named boundaries reflect the speed, cap it
 * at 2 and pick a random perpendicular speed. postWaveMoving tracks whether any speed remains and
 * sets the animation's stunned flag.
 */
using UnityEngine;

public class PostWaveMovement : MonoBehaviour
{

    private GameObject gameManager;
    private float slowTimeScale = 0.4f;

    public bool postWaveMoving;
    public bool warping;

    public float xSpeed;
    public float ySpeed;
    private const float MAX_BOUNCE_SPEED = 2.0f;
    /// <summary>
    /// Speed lost per second on each axis when moving straight; a speed of 2 reaches the 0.5 floor
    /// after about (2 - 0.5) / 2.775 ≈ 0.54 s.
    /// </summary>
    public const float SPEED_DECREASE = 2.775f;

    /// <summary>
    /// About 1 divided by the square root of 2, each axis's share of a diagonal's length.
    /// </summary>
    private const float DIAG_OFFSET = 0.7071f;
    private float diagSpeed;
    /// <summary>
    /// A speed whose size is at or below this is set to zero instead of being slowed further.
    /// </summary>
    private float minSpeed = 0.5f;
    private bool diagMovement;

    public bool hasWarped;
    private Color tempColor;
    /// <summary>
    /// Alpha change per second for both fading out and fading in; a full fade from 1 to 0 takes
    /// about 0.125 s at normal time.
    /// </summary>
    private const float ALPHA_DECREMENT = 8.0f;
    /// <summary>
    /// Starts at 0.1 s, the time wall contact stays excluded after a warp once the sprite is opaque
    /// again.
    /// </summary>
    private float lastWarpedTimer = MAX_WARPED_TIMER;

    public float postWarpX;
    public float postWarpY;
    public int warpCounter;

    public bool warpedToRight;
    public bool warpedToLeft;
    public bool warpedToTop;
    public bool warpedToBottom;

    private const float MAX_WARPED_TIMER = 0.1f;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        // Each axis slows by about 0.7071 of the straight rate while moving diagonally.
        diagSpeed = SPEED_DECREASE * DIAG_OFFSET;
    }

    void Update()
    {
        // Read fresh every frame so Warping starts from the sprite's current alpha.
        tempColor = gameObject.GetComponent<SpriteRenderer>().color;

        if(GetComponent<AnimationManager>() != null)
        {
            if (postWaveMoving)
                GetComponent<AnimationManager>().stunned = true;
            else
                GetComponent<AnimationManager>().stunned = false;
        }

        // Runs before the warping check, so the post-warp timer keeps counting whether or not a
        // warp is in progress.
        WarpTimerManagement();

        if (!warping)
        {
            Vector2 tempPos = transform.position;

            // Diagonal means both speeds are nonzero; at normal time it selects the slower
            // diagSpeed deceleration below.
            if (xSpeed != 0 && ySpeed != 0)
                diagMovement = true;
            else
                diagMovement = false;

            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                if (xSpeed != 0 || ySpeed != 0)
                {
                    tempPos.x += xSpeed * (Time.deltaTime * slowTimeScale);
                    tempPos.y += ySpeed * (Time.deltaTime * slowTimeScale);
                }
            }

            if (!gameManager.GetComponent<TimeManager>().slowedDown)
            {
                if(xSpeed != 0 || ySpeed != 0)
                {
                    tempPos.x += xSpeed * Time.deltaTime;
                    tempPos.y += ySpeed * Time.deltaTime;
                }
            }

            // While slowed, straight and diagonal movement both use the 0.4-scaled straight rate;
            // diagSpeed applies only at normal time.
            if (xSpeed > minSpeed)
            {
                if (gameManager.GetComponent<TimeManager>().slowedDown)
                    xSpeed -= SPEED_DECREASE * (Time.deltaTime * slowTimeScale);
                else if (!diagMovement)
                    xSpeed -= SPEED_DECREASE * Time.deltaTime;
                else if (diagMovement)
                    xSpeed -= diagSpeed * Time.deltaTime;
            }
            else if (xSpeed < -minSpeed)
            {
                if (gameManager.GetComponent<TimeManager>().slowedDown)
                    xSpeed += SPEED_DECREASE * (Time.deltaTime * slowTimeScale);
                else if (!diagMovement)
                    xSpeed += SPEED_DECREASE * Time.deltaTime;
                else if (diagMovement)
                    xSpeed += diagSpeed * Time.deltaTime;
            }
            else
                xSpeed = 0;

            // At normal time on a diagonal, ySpeed is not slowed by itself but set to the size of
            // the already updated xSpeed, keeping the two equal. For example, xSpeed 1.0 with
            // deltaTime 0.02 becomes about 0.961, and ySpeed then becomes 0.961 with its own sign.
            if (ySpeed > minSpeed)
            {
                if (gameManager.GetComponent<TimeManager>().slowedDown)
                    ySpeed -= SPEED_DECREASE * (Time.deltaTime * slowTimeScale);
                else if (!diagMovement)
                    ySpeed -= SPEED_DECREASE * Time.deltaTime;
                else if (diagMovement)
                    ySpeed = Mathf.Abs(xSpeed);
            }
            else if (ySpeed < -minSpeed)
            {
                if (gameManager.GetComponent<TimeManager>().slowedDown)
                    ySpeed += SPEED_DECREASE * (Time.deltaTime * slowTimeScale);
                else if (!diagMovement)
                    ySpeed += SPEED_DECREASE * Time.deltaTime;
                else if (diagMovement)
                    ySpeed = -Mathf.Abs(xSpeed);
            }
            else
                ySpeed = 0;

            // postWaveMoving turns false only once both speeds have snapped to zero.
            if (ySpeed == 0 && xSpeed == 0)
                postWaveMoving = false;
            else
                postWaveMoving = true;

            transform.position = tempPos;
        }
        else
        {
            Warping();
        }

    }

    // Manages timer for excluding collison with wall colliders post-zero-gravity-warp.
    void WarpTimerManagement()
    {
        // While any warp flag is set and the sprite is fully opaque, the timer drops and the
        // method returns early. Only after the timer reaches zero are all four flags cleared and
        // the timer reset to 0.1 s. This timer ignores slowed time.
        if(warpedToRight || warpedToLeft || warpedToTop || warpedToBottom)
        {
            if(lastWarpedTimer > 0 && gameObject.GetComponent<SpriteRenderer>().color.a >= 1.0f)
            {
                lastWarpedTimer -= Time.deltaTime;
                return;
            }
        }

        if (warpedToRight || warpedToLeft || warpedToTop || warpedToBottom)
        {
            if (lastWarpedTimer <= 0 && gameObject.GetComponent<SpriteRenderer>().color.a >= 1.0f)
            {
                warpedToRight = false;
                warpedToLeft = false;
                warpedToTop = false;
                warpedToBottom = false;

                lastWarpedTimer = MAX_WARPED_TIMER;
            }
        }
    }

    void Warping()
    {
        

        // Fade-out phase with the collider off; alpha may dip below zero, which the next check
        // treats as finished.
        if (gameObject.GetComponent<SpriteRenderer>().color.a > 0 && hasWarped == false)
        {
            GetComponent<Collider2D>().enabled = false;

            if (gameManager.GetComponent<TimeManager>().slowedDown)
                tempColor.a -= (ALPHA_DECREMENT * (Time.deltaTime * slowTimeScale));
            else
                tempColor.a -= ALPHA_DECREMENT * Time.deltaTime;

            gameObject.GetComponent<SpriteRenderer>().color = tempColor;

        }

        else if (gameObject.GetComponent<SpriteRenderer>().color.a <= 0)
        {
            hasWarped = true;
        }

        // Fade-in phase: the position is pinned to the warp target on every frame while alpha
        // climbs.
        if (hasWarped && gameObject.GetComponent<SpriteRenderer>().color.a < 1.0f)
        {
            Vector2 tempPos = transform.position;

            tempPos.x = postWarpX;
            tempPos.y = postWarpY;

            transform.position = tempPos;

            if (gameManager.GetComponent<TimeManager>().slowedDown)
                tempColor.a += (ALPHA_DECREMENT * (Time.deltaTime * slowTimeScale));
            else
                tempColor.a += ALPHA_DECREMENT * Time.deltaTime;

            gameObject.GetComponent<SpriteRenderer>().color = tempColor;
        }

        else if (hasWarped && gameObject.GetComponent<SpriteRenderer>().color.a >= 1.0f)
        {
            Vector2 tempPos = transform.position;

            tempPos.x = postWarpX;
            tempPos.y = postWarpY;

            transform.position = tempPos;

            // The collider comes back only at full opacity; clearing hasWarped readies the next
            // warp.
            GetComponent<Collider2D>().enabled = true;

            warping = false;
            hasWarped = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Bounces apply only after playfield entry, while speed remains, and when a
        // WallCollisionCheck is present.
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield && postWaveMoving)
        {
            if(GetComponent<WallCollisionCheck>() != null)
            {
                if (col.gameObject.tag == "Boundry")
                {
                    GetComponent<WallCollisionCheck>().wallCollision = true;
                }

                if (col.gameObject.name == "LeftBoundry")
                {
                    xSpeed = Mathf.Abs(xSpeed);

                    if (xSpeed > MAX_BOUNCE_SPEED)
                        xSpeed = MAX_BOUNCE_SPEED;

                    // Integer Random.Range excludes the upper bound, so the roll is 1 to 8: a 1
                    // gives ySpeed = -xSpeed, 2 to 7 give 0, and an 8 gives ySpeed = xSpeed. For
                    // example, an xSpeed of 3 is capped to 2, so ySpeed becomes -2, 0 or 2.
                    int random = Random.Range(1, 9);
                    if (random == 1)
                        ySpeed = -xSpeed;
                    else if (random > 1 && random < 8)
                        ySpeed = 0;
                    else
                        ySpeed = xSpeed;
                }

                if (col.gameObject.name == "RightBoundry")
                {
                    // The right wall forces leftward speed, capped at -2; the same roll then
                    // chooses the vertical speed.
                    xSpeed = Mathf.Abs(xSpeed) * -1;

                    if (xSpeed < -MAX_BOUNCE_SPEED)
                        xSpeed = -MAX_BOUNCE_SPEED;

                    int random = Random.Range(1, 9);
                    if(random == 1)
                        ySpeed = -xSpeed;
                    else if (random > 1 && random < 8)
                        ySpeed = 0;
                    else
                        ySpeed = xSpeed;
                }

                // Top and bottom hits mirror the side walls with the axes swapped, rolling for
                // xSpeed instead.
                if (col.gameObject.name == "TopBoundry")
                {
                    ySpeed = Mathf.Abs(ySpeed) * -1;

                    if (ySpeed < -MAX_BOUNCE_SPEED)
                        ySpeed = -MAX_BOUNCE_SPEED;

                    int random = Random.Range(1, 9);
                    if (random == 1)
                        xSpeed = -ySpeed;
                    else if (random > 1 && random < 8)
                        xSpeed = 0;
                    else
                        xSpeed = ySpeed;
                }

                if (col.gameObject.name == "BottomBoundry")
                {
                    ySpeed = Mathf.Abs(ySpeed);

                    if (ySpeed > MAX_BOUNCE_SPEED)
                        ySpeed = MAX_BOUNCE_SPEED;

                    int random = Random.Range(1, 9);
                    if (random == 1)
                        xSpeed = -ySpeed;
                    else if (random > 1 && random < 8)
                        xSpeed = 0;
                    else
                        xSpeed = ySpeed;
                }
            }
            
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        
    }

    void OnTriggerExit2D(Collider2D col)
    {
        // Leaving any Boundry-tagged collider clears the wall flag, whatever the playfield or
        // speed state.
        if(col.gameObject.tag == "Boundry" && GetComponent<WallCollisionCheck>() != null)
        {
            GetComponent<WallCollisionCheck>().wallCollision = false;
        }
    }
}

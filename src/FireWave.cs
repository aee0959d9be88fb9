/*
 * Reads the player's fire stick through Rewired each unpaused frame, reduces it to direction
 * flags, and spawns a wave in the chosen direction once the 0.3-second cooldown has run out. With
 * a joystick attached the input is snapped by the 0.5 and 1 thresholds into at most one flag.
 * Otherwise the 0.4 threshold sets up to two straight flags, and a diagonal is picked from them.
 * Each spawned wave gets its direction flag on its MoveWave component, bumps
 * WaveManagement.waveNumber on the game manager and sets the PlayerAnimationManager mooing flag.
 * All eight public flags are reassigned every unpaused frame, so a value set from outside lasts at
 * most until the next Update.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class FireWave : MonoBehaviour
{
    public bool up, upRight, right, downRight, down, downLeft, left, upLeft;
    public GameObject waveVertical;
    public GameObject waveHorizontal;
    public Sprite verticalSprite;
    public Sprite horizontalSprite;
    GameObject gameManager;
    public Text text;

    float waveTimer = 0.0f;
    /// <summary>
    /// Cooldown between waves in seconds; every spawn sets waveTimer to this, and Update counts it
    /// down only while unpaused.
    /// </summary>
    const float MAX_WAVE_TIMER = 0.3f;

    //Fire stick deadzone before firing wave
    private float minStickStraightShoot = 0.4f;
    /// <summary>
    /// Bound used by the diagonal checks in the no-joystick branch; at 1, a diagonal is kept
    /// whenever the vertical axis is at least -1 and the horizontal axis is at most 1, or at least
    /// -1 on the left side.
    /// </summary>
    private float minStickDiagShoot = 1f;

    //Player Rewiered
    public int playerId = 0; // The Rewired player id of this character
    private Player player; // The Rewired Player

    //Vector3 to store input values
    Vector3 moveVector;

    //Direction Snapping Values
    const float MIN_DIRECTION = 0.5f;
    /// <summary>
    /// In the joystick branch, an axis strictly between 0.5 and 1 in magnitude counts toward a
    /// diagonal; only a magnitude of 1 on one axis gives a straight direction.
    /// </summary>
    const float MAX_DIRECTION = 1f;

    void Start ()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        player = ReInput.players.GetPlayer(playerId);
    }

    void Update ()
    {
        if (gameManager.GetComponent<PauseGame>().paused == false)
        {
            // Joystick path: every branch below calls DeactivateAxis first, so at most one flag is
            // set per frame. A positive vertical value maps to down and a negative one to up.
            if(player.controllers.joystickCount != 0)
            {
                moveVector.x = player.GetAxis("Fire Horizontal");
                moveVector.y = player.GetAxis("Fire Vertical");

                Vector2 fireInput = new Vector2(moveVector.x, moveVector.y);
                // && binds tighter than ||, so this reads as (x in (0.5, 1) and y > 0.5) or (y in
                // (0.5, 1) and x > 0.5). Example: x = 1, y = 0.7 fails the first half but passes
                // the second, giving downRight; x = 0.7, y = 0.7 also gives downRight.
                if (fireInput.x < MAX_DIRECTION && fireInput.x > MIN_DIRECTION && fireInput.y > MIN_DIRECTION || fireInput.y < MAX_DIRECTION && fireInput.y > MIN_DIRECTION && fireInput.x > MIN_DIRECTION)
                {
                    DeactivateAxis();
                    downRight = true;
                }
                else if (fireInput.x < MAX_DIRECTION && fireInput.x > MIN_DIRECTION && fireInput.y < -MIN_DIRECTION || fireInput.y > -MAX_DIRECTION && fireInput.y < -MIN_DIRECTION && fireInput.x > MIN_DIRECTION)
                {
                    DeactivateAxis();
                    upRight = true;
                }
                else if (fireInput.x > -MAX_DIRECTION && fireInput.x < -MIN_DIRECTION && fireInput.y < -MIN_DIRECTION || fireInput.y > -MAX_DIRECTION && fireInput.y < -MIN_DIRECTION && fireInput.x < -MIN_DIRECTION)
                {
                    DeactivateAxis();
                    upLeft = true;
                }
                else if (fireInput.x > -MAX_DIRECTION && fireInput.x < -MIN_DIRECTION && fireInput.y > MIN_DIRECTION || fireInput.y < MAX_DIRECTION && fireInput.y > MIN_DIRECTION && fireInput.x < -MIN_DIRECTION)
                {
                    DeactivateAxis();
                    downLeft = true;
                }
                else if (fireInput.x <= -MAX_DIRECTION)
                {
                    // Straight directions are reached only when no diagonal matched. x = -1, y =
                    // 0.3 lands here, while x = -1, y = -0.7 was already taken as upLeft.
                    DeactivateAxis();
                    left = true;
                }
                else if (fireInput.x >= MAX_DIRECTION)
                {
                    DeactivateAxis();
                    right = true;
                }
                else if (fireInput.y >= MAX_DIRECTION)
                {
                    DeactivateAxis();
                    down = true;
                }
                else if (fireInput.y <= -MAX_DIRECTION)
                {
                    DeactivateAxis();
                    up = true;
                }
                else
                {
                    // A stick inside the thresholds, e.g. x = 0.4, y = 0.4, clears every flag, so
                    // nothing fires.
                    DeactivateAxis();
                }
            }
            else
            {
                // Non-joystick path: each axis beyond ±0.4 sets its straight flag on its own, so
                // up and right can both be true, e.g. horizontal 0.6 and vertical -0.6.
                if (player.GetAxis("Fire Horizontal") < -minStickStraightShoot || player.GetAxis("Fire Horizontal") > minStickStraightShoot
                || player.GetAxis("Fire Vertical") < -minStickStraightShoot || player.GetAxis("Fire Vertical") > minStickStraightShoot)
                {
                    //checking joystick to snap input values
                    if (player.GetAxis("Fire Vertical") < -minStickStraightShoot)
                    {
                        up = true;
                    }
                    else
                    {
                        up = false;
                    }

                    if (player.GetAxis("Fire Horizontal") > minStickStraightShoot)
                    {
                        right = true;
                    }
                    else
                    {
                        right = false;
                    }

                    if (player.GetAxis("Fire Horizontal") < -minStickStraightShoot)
                    {
                        left = true;
                    }
                    else
                    {
                        left = false;
                    }

                    if (player.GetAxis("Fire Vertical") > minStickStraightShoot)
                    {
                        down = true;
                    }
                    else
                    {
                        down = false;
                    }

                    //checking for diagonal directions, including 'deadzone'; only the one matched
                    //below stays set
                    upRight = false;
                    upLeft = false;
                    downLeft = false;
                    downRight = false;
                    if (up && right)
                    {
                        // With up and right both set, upRight is chosen. The up and right flags
                        // stay set, but the spawn code below ignores straight flags whenever any
                        // diagonal is true.
                        if (player.GetAxis("Fire Vertical") >= -minStickDiagShoot && player.GetAxis("Fire Horizontal") <= minStickDiagShoot)
                        {
                            upRight = true;
                        }
                        else
                        {
                            upRight = false;
                        }
                    }
                    else if (down && right)
                    {
                        if (player.GetAxis("Fire Vertical") <= minStickDiagShoot && player.GetAxis("Fire Horizontal") <= minStickDiagShoot)
                        {
                            downRight = true;
                        }
                        else
                        {
                            downRight = false;
                        }
                    }
                    else if (down && left)
                    {
                        if (player.GetAxis("Fire Vertical") <= minStickDiagShoot && player.GetAxis("Fire Horizontal") >= -minStickDiagShoot)
                        {
                            downLeft = true;
                        }
                        else
                        {
                            downLeft = false;
                        }
                    }
                    else if (up && left)
                    {
                        if (player.GetAxis("Fire Vertical") >= -minStickDiagShoot && player.GetAxis("Fire Horizontal") >= -minStickDiagShoot)
                        {
                            upLeft = true;
                        }
                        else
                        {
                            upLeft = false;
                        }
                    }
                    else
                    {
                        upRight = false;
                        upLeft = false;
                        downLeft = false;
                        downRight = false;
                    }

                }
                else
                {
                    // No axis is past 0.4, so every flag is cleared and no wave fires.
                    up = false;
                    right = false;
                    left = false;
                    down = false;
                    upRight = false;
                    upLeft = false;
                    downLeft = false;
                    downRight = false;
                }
            }
            

            //Instantiating Waves
            if (waveTimer > 0)
            {
                // The cooldown counts down by frame time and is clamped at 0, so a wave can fire
                // on the same frame the timer runs out.
                waveTimer -= Time.deltaTime;
            }
            if (waveTimer <= 0f)
            {
                waveTimer = 0f;
            }
        

            if (waveTimer <= 0f)
            {
                // Straight waves fire only when no diagonal is set. If several straight flags are
                // true, up wins over right, right over down, and down over left.
                if (upLeft == false && upRight == false && downLeft == false && downRight == false)
                {
                    if (up)
                    {
                        GetComponent<PlayerAnimationManager>().mooing = true;

                        // Up and down use the unrotated vertical prefab, left and right the
                        // horizontal prefab; MoveWave reads the flag set right after
                        // instantiation.
                        GameObject tempVert = Instantiate(waveVertical, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                        tempVert.GetComponent<MoveWave>().up = true;
                        gameManager.GetComponent<WaveManagement>().waveNumber += 1;
                        waveTimer = MAX_WAVE_TIMER;
                    }
                    else if (right)
                    {
                        GetComponent<PlayerAnimationManager>().mooing = true;

                        GameObject tempHoriz = Instantiate(waveHorizontal, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                        tempHoriz.GetComponent<MoveWave>().right = true;
                        gameManager.GetComponent<WaveManagement>().waveNumber += 1;
                        waveTimer = MAX_WAVE_TIMER;
                    }
                    else if (down)
                    {
                        GetComponent<PlayerAnimationManager>().mooing = true;

                        GameObject tempVert = Instantiate(waveVertical, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                        tempVert.GetComponent<MoveWave>().down = true;
                        gameManager.GetComponent<WaveManagement>().waveNumber += 1;
                        waveTimer = MAX_WAVE_TIMER;
                    }
                    else if (left)
                    {
                        GetComponent<PlayerAnimationManager>().mooing = true;

                        GameObject tempHoriz = Instantiate(waveHorizontal, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                        tempHoriz.GetComponent<MoveWave>().left = true;
                        gameManager.GetComponent<WaveManagement>().waveNumber += 1;
                        waveTimer = MAX_WAVE_TIMER;
                    }
                }

                // Diagonals are checked in the order upRight, downRight, downLeft, upLeft; each
                // uses the vertical prefab with its own Euler rotation.
                if (upRight)
                {
                    GetComponent<PlayerAnimationManager>().mooing = true;

                    GameObject tempVert = Instantiate(waveVertical, transform.position, Quaternion.Euler(new Vector3(0, 0, 315)));
                    tempVert.GetComponent<MoveWave>().upRight = true;
                    gameManager.GetComponent<WaveManagement>().waveNumber += 1;
                    waveTimer = MAX_WAVE_TIMER;
                }
                else if (downRight)
                {
                    GetComponent<PlayerAnimationManager>().mooing = true;

                    GameObject tempVert = Instantiate(waveVertical, transform.position, Quaternion.Euler(new Vector3(175, 175, 225)));
                    tempVert.GetComponent<MoveWave>().downRight = true;
                    gameManager.GetComponent<WaveManagement>().waveNumber += 1;
                    waveTimer = MAX_WAVE_TIMER;
                }
                else if (downLeft)
                {
                    GetComponent<PlayerAnimationManager>().mooing = true;

                    GameObject tempVert = Instantiate(waveVertical, transform.position, Quaternion.Euler(new Vector3(175, 175, 135)));
                    tempVert.GetComponent<MoveWave>().downLeft = true;
                    gameManager.GetComponent<WaveManagement>().waveNumber += 1;
                    waveTimer = MAX_WAVE_TIMER;
                }
                else if (upLeft)
                {
                    GetComponent<PlayerAnimationManager>().mooing = true;

                    GameObject tempVert = Instantiate(waveVertical, transform.position, Quaternion.Euler(new Vector3(0, 0, 45)));
                    tempVert.GetComponent<MoveWave>().upLeft = true;
                    gameManager.GetComponent<WaveManagement>().waveNumber += 1;
                    waveTimer = MAX_WAVE_TIMER;
                }
            }
        }   
    }

    private void DeactivateAxis()
    {
        // Clears all eight direction flags; the joystick branch calls this before setting the one
        // flag it chose.
        up = false;
        right = false;
        left = false;
        down = false;
        upRight = false;
        upLeft = false;
        downLeft = false;
        downRight = false;
    }
}

/*
 * Picks the player's sprite each unpaused frame: idle when still, and alternating two walk frames
 * at a rate tied to movingSpeed and flipped by its sign. After that come short moo, fart and
 * no-fart frames, triggered by other scripts setting the public flags. The one-shot animations are
 * evaluated after the walk, in the order moo, fart, no-fart, so the later one wins the sprite when
 * several are active. Each one clears its own flag and shows the idle frame when its timer runs
 * out.
 */
using UnityEngine;

public class PlayerAnimationManager : MonoBehaviour
{
    public Sprite idleFrame;
    public Sprite walkFrame1;
    public Sprite walkFrame2;
    public Sprite mooFrame;
    public Sprite fartFrame;
    public Sprite noFartFrame;

    public float movingSpeed;
    float frameChangeTimer = 0.25f;
    float MAX_FRAME_TIMER = 0.25f;

    public bool mooing;
    float mooingFrameTimer = 0.125f;
    float MAX_MOO_TIMER = 0.125f;

    public bool farting;
    float fartingFrameTimer = 0.25f;
    float MAX_FART_TIMER = 0.25f;

    public bool noFart;
    float noFartFrameTimer = 0.15f;
    float MAX_NO_FART_TIMER = 0.15f;

    SpriteRenderer sr;
    GameObject player;
    GameObject gameManager;

    
    float oldMovingSpeed;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        player = GameObject.FindGameObjectWithTag("Player");
    }


    void Update ()
    {
        if (gameManager.GetComponent<PauseGame>().paused == false)
        {
            //Timer for changing sprites
            frameChangeTimer -= Time.deltaTime;

            // Idle is applied on every frame while still, before the one-shot animations can
            // override it.
            if (movingSpeed == 0)
            {
                sr.sprite = idleFrame;
            }

            //Walk Animation
            if (frameChangeTimer <= 0f)
            {
                if (movingSpeed == 0)
                {
                    frameChangeTimer = MAX_FRAME_TIMER;
                }
                else
                {
                    // Speeds below 1 in magnitude are raised to ±1, so the frame time never
                    // exceeds 0.25 s: a movingSpeed of 0.4 gives 0.25 s, while 4 gives 0.0625 s.
                    // This writes back to movingSpeed, which MovePlayer overwrites on its next
                    // Update.
                    if (Mathf.Abs(movingSpeed) < 1)
                    {
                        if (movingSpeed > 0)
                        {
                            movingSpeed = 1;
                        }
                        else if (movingSpeed < 0)
                        {
                            movingSpeed = -1;
                        }
                    }
                    frameChangeTimer = MAX_FRAME_TIMER / Mathf.Abs(movingSpeed);
                }


                // From idle or walkFrame1 the next frame is walkFrame2, and from walkFrame2 it is
                // walkFrame1, but only while moving.
                if (sr.sprite == walkFrame1 || sr.sprite == idleFrame)
                {
                    if (movingSpeed != 0)
                    {
                        sr.sprite = walkFrame2;
                    }
                }
                else if (sr.sprite == walkFrame2 || sr.sprite == idleFrame)
                {
                    if (movingSpeed != 0)
                    {
                        sr.sprite = walkFrame1;
                    }
                }
            }

            //Flip direction
            if (movingSpeed < 0)
            {
                // At zero speed the previous facing is kept.
                sr.flipX = true;
            }
            else if (movingSpeed > 0)
            {
                sr.flipX = false;
            }

            //Mooing
            if (mooing && mooingFrameTimer > 0)
            {
                mooingFrameTimer -= Time.deltaTime;
                sr.sprite = mooFrame;
            }
            else if (mooing && mooingFrameTimer <= 0)
            {
                // When the 0.125 s moo timer runs out, the timer is refilled for the next moo, the
                // flag clears, and the idle frame is shown.
                mooingFrameTimer = MAX_MOO_TIMER;
                mooing = false;
                sr.sprite = idleFrame;
            }

            //Farting
            if (farting && fartingFrameTimer > 0)
            {
                fartingFrameTimer -= Time.deltaTime;
                sr.sprite = fartFrame;
            }
            else if (farting && fartingFrameTimer <= 0)
            {
                fartingFrameTimer = MAX_FART_TIMER;
                farting = false;
                sr.sprite = idleFrame;
            }

            //NoFart
            if (noFart && noFartFrameTimer > 0)
            {
                noFartFrameTimer -= Time.deltaTime;
                sr.sprite = noFartFrame;
            }
            else if (noFart && noFartFrameTimer <= 0)
            {
                noFartFrameTimer = MAX_NO_FART_TIMER;
                noFart = false;
                sr.sprite = idleFrame;
            }
        }


    }
}

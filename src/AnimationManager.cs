/*
 * Picks an enemy's sprite and facing each frame, choosing a routine by the spawned object's clone
 * name: charger, level mine, wander-then-chase, or a default path for all other enemies. Other
 * scripts drive it through the public flags stunned, chargingAttack, attacking, hasCharged and
 * movingSpeed. It also reads TimeManager.slowedDown, EnemyCharger.isCharging,
 * EnemyWanderThenChase.chasing and AngerManagement.animateAngry. Every timer runs at 0.4 speed in
 * slowed time. Later blocks in a frame overwrite the sprite chosen by earlier ones, so the order
 * of the blocks decides which state wins.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    public Sprite frame1;
    public Sprite frame2;
    public Sprite chargingFrame;
    public Sprite attackingFrame;
    public Sprite stunnedFrame;
    public Sprite chargerWarningFrame1;
    public Sprite chargerWarningFrame2;
    public Sprite chargerAttackingFrame1;
    public Sprite chargerAttackingFrame2;
    /// <summary>
    /// Set from outside to start the charger's warning flash; ChargerAnimation clears it in the
    /// same frame it reads it, if the enemy is not stunned.
    /// </summary>
    public bool hasCharged = false;
    public float movingSpeed;
    public bool stunned = false;
    /// <summary>
    /// Guards a one-time reset to frame1 after a stun ends; because it starts false, the first
    /// Update also shows frame1.
    /// </summary>
    public bool unstunned = false;
    public bool chargingAttack = false;
    public bool attacking = false;
    private SpriteRenderer sr;
    private float frameChangeTimer = MAX_FRAME_TIMER;
    private float attackingFrameTimer = MAX_ATTACK_TIMER;
    private float chargerWarningTimer = MAX_WARNING_TIMER;
    private const float MAX_FRAME_TIMER = 0.25f;
    private const float MAX_ATTACK_TIMER = 0.25f;
    private const float MAX_WARNING_TIMER = 0.1f;
    private GameObject player;
    private GameObject gameManager;
    private float oldMovingSpeed;
    private float slowTimeScale = 0.4f;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // The player may not exist yet at Start or may have been destroyed, so the lookup is
        // retried each frame while it is missing.
        if(player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        // Matching uses exact clone names, so an object with any other name takes the default path
        // below.
        if (gameObject.name == "EnemyCharger(Clone)")
        {
            ChargerAnimation();
        }
        else if (gameObject.name == "LevelMine(Clone)")
        {
            LevelMineAnimation();
        } 
        else if (gameObject.name == "EnemyWanderThenChase(Clone)")
        {
            WanderAndChaseAnimation();
        } else
        {
            if (chargingAttack == false && attacking == false)
            {

                // A stun freezes the walk timer, so the cycle resumes from where it stopped.
                if (stunned == false)
                {
                    if (gameManager.GetComponent<TimeManager>().slowedDown == true)
                    {
                        frameChangeTimer -= Time.deltaTime * slowTimeScale;
                    }
                    else
                    {
                        frameChangeTimer -= Time.deltaTime;
                    }
                }
                if (frameChangeTimer <= 0 && frame2 != null)
                {
                    // A speed of zero keeps the base 0.25 s interval but still swaps the frame.
                    if (movingSpeed == 0)
                    {
                        frameChangeTimer = MAX_FRAME_TIMER;
                    }
                    else
                    {
                        // Speeds under 1 in magnitude are written back into the public movingSpeed
                        // as ±1, which caps the interval at 0.25 s. Faster speeds shrink it; for
                        // example, 2.5 gives 0.25 / 2.5 = 0.1 s.
                        if (Mathf.Abs(movingSpeed) < 1)
                        {
                            if (movingSpeed > 0) { movingSpeed = 1; }
                            else if (movingSpeed < 0) { movingSpeed = -1; }
                        }
                        frameChangeTimer = (MAX_FRAME_TIMER / Mathf.Abs(movingSpeed));
                    }

                    if (sr.sprite == frame1)
                    {
                        sr.sprite = frame2;
                    }
                    else
                    {
                        sr.sprite = frame1;
                    }
                }

                if (stunned == false)
                {
                    // Positive speed sets flipX; a zero speed leaves the last facing unchanged.
                    if (movingSpeed > 0)
                    {
                        sr.flipX = true;
                    }
                    else if (movingSpeed < 0)
                    {
                        sr.flipX = false;
                    }
                }
            }

            // While animateAngry is on, this reruns every frame. It clears any stun and holds the
            // attack timer at full, so the attack frame lasts for the anger window plus another
            // 0.25 s.
            if((GetComponent<AngerManagement>()!=null) &&GetComponent<AngerManagement>().animateAngry)
            {
                stunned = false;
                attacking = true;
                attackingFrameTimer = MAX_ATTACK_TIMER;
            }

            //for enemy mine stunning
            if (stunned == true)
            {
                unstunned = false;
                chargingAttack = false;
                attacking = false;
                sr.sprite = stunnedFrame;
            } else if(stunned == false && unstunned == false)
            {
                unstunned = true;
                sr.sprite = frame1;
            }


            // chargingAttack outranks attacking when both are set, and it shows its frame without
            // any timer.
            if (chargingAttack == true)
            {
                sr.sprite = chargingFrame;
            }
            else if (attacking == true && attackingFrameTimer > 0)
            {
                if (gameManager.GetComponent<TimeManager>().slowedDown == true)
                {
                    attackingFrameTimer -= Time.deltaTime * slowTimeScale;
                }
                else
                {
                    attackingFrameTimer -= Time.deltaTime;
                }
                chargingAttack = false;
                sr.sprite = attackingFrame;
            }
            else if (attacking == true && attackingFrameTimer <= 0)
            {
                // When the attack timer runs out, it refills for the next attack and the enemy
                // returns to frame1.
                attackingFrameTimer = MAX_ATTACK_TIMER;
                attacking = false;
                chargingAttack = false;
                sr.sprite = frame1;
            }


        }
        

    }

    /// <summary>
    /// Has three states, decided by EnemyCharger.isCharging and hasCharged. Walking (neither flag
    /// set) alternates frame1 and frame2 on the speed-scaled interval. Warning (hasCharged set, not
    /// charging) flashes two frames every 0.1 s. Charging alternates the charger attack frames
    /// every 0.25 s.
    /// </summary>
    private void ChargerAnimation()
    {
        // Both timers stop while stunned, and both run at 0.4 speed in slowed time.
        if (stunned == false)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
            {
                frameChangeTimer -= Time.deltaTime * slowTimeScale;
                chargerWarningTimer -= Time.deltaTime * slowTimeScale;
            }
            else
            {
                frameChangeTimer -= Time.deltaTime;
                chargerWarningTimer -= Time.deltaTime;
            }
        }

        // The walk interval uses the same clamp and division as the default path; for example,
        // speed 0.5 becomes 1, giving 0.25 s.
        if (frameChangeTimer <= 0 && GetComponent<EnemyCharger>().isCharging == false && hasCharged == false)
        {
            if (movingSpeed == 0)
            {
                frameChangeTimer = MAX_FRAME_TIMER;
            }
            else
            {
                if (Mathf.Abs(movingSpeed) < 1) {
                    if(movingSpeed > 0) { movingSpeed = 1; }
                    else if(movingSpeed < 0) { movingSpeed = -1; }
                }
                 frameChangeTimer = (MAX_FRAME_TIMER / Mathf.Abs(movingSpeed));
            }

                if (sr.sprite == frame1)
                {
                    sr.sprite = frame2;
                }
                else
                {
                    sr.sprite = frame1;
                }
            
        } else if(GetComponent<EnemyCharger>().isCharging == false && hasCharged == true)
        {
            // The warning timer also counts down outside the warning state, so the first flash can
            // come on the very first warning frame.
            if (chargerWarningTimer <= 0)
            {
                chargerWarningTimer = MAX_WARNING_TIMER;
                if (sr.sprite == chargerWarningFrame1)
                {
                    sr.sprite = chargerWarningFrame2;
                }
                else
                {
                    sr.sprite = chargerWarningFrame1;
                }
            }
        } else if(frameChangeTimer <= 0 && GetComponent<EnemyCharger>().isCharging == true)
        {
            frameChangeTimer = MAX_FRAME_TIMER;
            if (sr.sprite == chargerAttackingFrame1)
            {
                sr.sprite = chargerAttackingFrame2;
            }
            else
            {
                sr.sprite = chargerAttackingFrame1;
            }
        }

        // Unlike the default path, a zero speed here sets flipX to false.
        if(stunned == false && GetComponent<EnemyCharger>().isCharging == false && hasCharged == false)
        {
            if (movingSpeed > 0)
            {
                sr.flipX = true;
            }
            else
            {
                sr.flipX = false;
            }
        } else if (stunned == false && hasCharged == true)
        {
            // hasCharged is cleared in the same frame it is read, and the charger turns toward the
            // player; a player level on x gives flipX false.
            hasCharged = false;
            if (player != null)
            {
                if (player.transform.position.x < transform.position.x)
                {
                    sr.flipX = true;
                }
                else if (player.transform.position.x >= transform.position.x)
                {
                    sr.flipX = false;
                }
            }
        }

        //for enemy mine stunning
        if (stunned == true)
        {

            unstunned = false;
            chargingAttack = false;
            attacking = false;
            sr.sprite = stunnedFrame;
        } else if (stunned == false && unstunned == false)
        {
            // Ending a stun also drops any pending warning.
            hasCharged = false;
            unstunned = true;
            sr.sprite = frame1;
        }
    }

    /// <summary>
    /// While wandering at a nonzero speed, alternates frame1 and frame2 and faces by the sign of
    /// the speed. While chasing, swaps to the charger attack frames and faces the player. Wandering
    /// at speed zero changes nothing.
    /// </summary>
    private void WanderAndChaseAnimation()
    {
        if(GetComponent<EnemyWanderThenChase>().chasing == false && movingSpeed != 0)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
            {
                frameChangeTimer -= Time.deltaTime * slowTimeScale;
            }
            else
            {
                frameChangeTimer -= Time.deltaTime;
            }
            if (frameChangeTimer <= 0 && frame2 != null)
            {
                // Here the interval is multiplied by speed, so it grows as speed rises; for
                // example, speed 2 gives 0.5 s.
                frameChangeTimer = MAX_FRAME_TIMER * Mathf.Abs(movingSpeed);

                if (sr.sprite == frame1)
                {
                    sr.sprite = frame2;
                }
                else
                {
                    sr.sprite = frame1;
                }
            }

            if (movingSpeed > 0)
            {
                sr.flipX = true;
            }
            else
            {
                sr.flipX = false;
            }
        } else if(GetComponent<EnemyWanderThenChase>().chasing == true)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
            {
                frameChangeTimer -= Time.deltaTime * slowTimeScale;
            }
            else
            {
                frameChangeTimer -= Time.deltaTime;
            }
            // Entering a chase replaces any walk frame with the first attack frame before the
            // cycle runs.
            if(sr.sprite == frame1 || sr.sprite == frame2)
            {
                sr.sprite = chargerAttackingFrame1;
            }
            if(frameChangeTimer <= 0 && frame2 != null)
            {
                // A chasing speed of 0 gives an interval of 0, so the attack frames swap on every
                // update.
                frameChangeTimer = MAX_FRAME_TIMER * Mathf.Abs(movingSpeed);

                if (sr.sprite == chargerAttackingFrame1)
                {
                    sr.sprite = chargerAttackingFrame2;
                }
                else
                {
                    sr.sprite = chargerAttackingFrame1;
                }
            }
            if (player != null)
            {
                if (player.transform.position.x < transform.position.x)
                {
                    sr.flipX = true;
                }
                else if (player.transform.position.x >= transform.position.x)
                {
                    sr.flipX = false;
                }
            }
        }
    }

    /// <summary>
    /// Level mines cycle frame1 and frame2 at a fixed 0.25 s, whatever their movingSpeed or stun
    /// state.
    /// </summary>
    private void LevelMineAnimation()
    {
        if (gameManager.GetComponent<TimeManager>().slowedDown == true)
        {
            frameChangeTimer -= Time.deltaTime * slowTimeScale;
        }
        else
        {
            frameChangeTimer -= Time.deltaTime;
        }

        if (frameChangeTimer <= 0 && frame2 != null)
        {
            frameChangeTimer = MAX_FRAME_TIMER;

            if (sr.sprite == frame1)
            {
                sr.sprite = frame2;
            }
            else
            {
                sr.sprite = frame1;
            }
        }
    }
}

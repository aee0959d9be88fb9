/*
 * Lets the player set off a bomb explosion with the Rewired Explode button while standing inside
 * an ExplosionZone-tagged trigger. A press with bombs left spawns one explosion and spends a bomb;
 * a new one can only spawn after the previous one is gone. Each explosion gets a wrapping ID and a
 * maximum size of 23, or 33 when poweredUp. A press with no bombs, or one made outside a zone,
 * plays a refusal animation and sound instead, and outside a zone it also shows a warning that
 * clears after 0.75 seconds. The trigger callbacks keep inExplosionZone current.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class SelfExplode : MonoBehaviour {

    public GameObject explosion;
    GameObject gameManager;
    public bool currentlyExploding;
    GameObject selfExplosion;
    float explosionPower = MIN_EXPLOSION_POWER;
    const float MIN_EXPLOSION_POWER = 23f;
    const float MAX_EXPLOSION_POWER = 33f;
    public bool poweredUp;
    bool ExplodeButtonPressed;
    bool timerMessageCleared = true;
    const float MAX_TEXT_TIMER = 0.75f;
    float textTimer = 0;
    Text outOfZoneWarning;
    int explosionNumber = 0;

    //Player Rewiered
    public int playerId = 0; // The Rewired player id of this character
    private Player player; // The Rewired Player
    bool inExplosionZone;
    GameObject audioManager;

    void Start () {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
        gameManager = GameObject.FindGameObjectWithTag("GameManager");

        // Continues the explosion ID sequence from ExplosionManager, so a newly spawned player
        // does not restart the IDs; a last ID of 0 keeps the default of 0.
        if (gameManager.GetComponent<ExplosionManager>().lastExplosionID != 0)
        {
            explosionNumber = gameManager.GetComponent<ExplosionManager>().lastExplosionID;
        }
        outOfZoneWarning = GameObject.Find("OutOfBoomLabel").GetComponent<Text>();
        player = ReInput.players.GetPlayer(playerId);
    }
	
	void Update ()
    {
        // The warning countdown runs even while paused, and the label is emptied only once, when
        // the timer first reaches zero.
        if(textTimer > 0)
        {
            textTimer -= Time.deltaTime;
        }
        else if(textTimer <= 0 && !timerMessageCleared)
        {
            timerMessageCleared = true;
            outOfZoneWarning.text = "";
        }
        
		if(!gameManager.GetComponent<PauseGame>().paused && !gameManager.GetComponent<PauseGame>().justPaused)
        {
            //Determining if player is in the explosion zone zone
            if (inExplosionZone)
            {
                //Determine if bomb button
                if(player.GetButtonDown("Explode"))
                {
                    ExplodeButtonPressed = true;
                }
                else
                {
                    ExplodeButtonPressed = false;
                }

                if (gameManager.GetComponent<BombManager>().bombCount > 0)
                {
                    if (ExplodeButtonPressed && selfExplosion == null && !poweredUp)
                    {
                        explosionPower = MIN_EXPLOSION_POWER;
                    }
                    else if (ExplodeButtonPressed && selfExplosion == null && poweredUp)
                    {
                        explosionPower = MAX_EXPLOSION_POWER;
                    }                

                    if (ExplodeButtonPressed && selfExplosion == null)
                    {
                        GetComponent<PlayerAnimationManager>().farting = true;
                        // IDs wrap around in 1..50; after 50 (or a bumped 51) the next ID is 1 again.
                        if (explosionNumber >= 50)
                        {
                            explosionNumber = 0;
                        }
                        explosionNumber += 1;
                        // If the ExplosionManager slot for the new ID is nonzero, the ID moves on
                        // by one without a second check. For example, 49 becomes 50, and if slot
                        // 50 is in use the explosion gets 51.
                        if (gameManager.GetComponent<ExplosionManager>().explosionNumber[explosionNumber] != 0)
                        {
                            explosionNumber += 1;
                        }
                        // selfExplosion holds the live explosion. Once Unity destroys it, the
                        // reference compares equal to null and the next press can spawn again.
                        selfExplosion = Instantiate(explosion, transform.position, Quaternion.identity);
                        selfExplosion.GetComponent<ExplosionIDStorage>().explosionID = explosionNumber;
                        selfExplosion.GetComponent<ExpandPlayerExplosion>().maxSize = explosionPower;
                        // Power drops back to 23 after each spawn; poweredUp itself is left
                        // unchanged.
                        explosionPower = MIN_EXPLOSION_POWER;
                        gameManager.GetComponent<BombManager>().bombCount -= 1;
                    }


                    if (selfExplosion != null)
                    {
                        // currentlyExploding is only refreshed while the player is in a zone with
                        // bombs left.
                        currentlyExploding = true;
                    }
                    else
                    {
                        currentlyExploding = false;
                    }
                }
                else if (gameManager.GetComponent<BombManager>().bombCount <= 0)
                {
                    // With no bombs, a press only plays the no-fart animation and sound.
                    if (player.GetButtonDown("Explode"))
                    {
                        GetComponent<PlayerAnimationManager>().noFart = true;
                        audioManager.GetComponent<PlayNoFartsSound>().playSound = true;
                    }
                }
            }
            //Pressed B button but not in the explosion zone
            else if(!inExplosionZone)
            {
                if(player.GetButtonDown("Explode"))
                {
                    GetComponent<PlayerAnimationManager>().noFart = true;
                    audioManager.GetComponent<PlayOutOfZoneSound>().playSound = true;
                    outOfZoneWarning.text = "OUT OF BOOM ZONE!";
                    textTimer = MAX_TEXT_TIMER;
                    timerMessageCleared = false;
                }
            }
        }
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "ExplosionZone")
        {
            inExplosionZone = true;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "ExplosionZone")
        {
            // Stay sets the flag again on each physics step while overlapping a zone.
            inExplosionZone = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.tag == "ExplosionZone")
        {
            inExplosionZone = false;
        }
    }
}

/*
 * Chases the player each frame with Vector2.MoveTowards at SPEED units per second, or 0.4 of that
 * while time is slowed. It pauses during post-wave movement or a bumper bounce, and retries
 * finding the player while none is tagged.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour {

    private float slowTimeScale = 0.4f;

    const float SPEED = 1.25f;
    private GameObject player;

    private float rangeSelector;

    private Vector2 velocity;
    const float MIN_DISTANCE = 2f;
    const float VEL_CAP = 2f;
    const float MAX_VEL = 1f;
    private bool hitByWave;

    private GameObject gameManager;

    public AudioSource chargeAttackSound;
    public AudioSource performAttackSound;

    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }
	
	// Update is called once per frame
	void Update () {
        if (GetComponent<PostWaveMovement>().postWaveMoving == false && GetComponent<BounceOffBumper>().beenBumped == false) {
            ChasePlayer();
        }
    }

    private void ChasePlayer() {
        if (player == null) {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        if (player != null) {
            // MoveTowards stops at the target: at 1.25 × 0.02 it moves 0.025 per frame and never
            // overshoots.
            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
                transform.position = Vector2.MoveTowards(transform.position, player.transform.position, SPEED * (Time.deltaTime * slowTimeScale));
            else
                transform.position = Vector2.MoveTowards(transform.position, player.transform.position, SPEED * Time.deltaTime);

            // The animation speed's sign follows which side the player is on.
            if (player.transform.position.x < transform.position.x)
            {
                GetComponent<AnimationManager>().movingSpeed = -SPEED;
            }
            else if (player.transform.position.x >= transform.position.x) {
                GetComponent<AnimationManager>().movingSpeed = SPEED;
            }
        }
    }
}

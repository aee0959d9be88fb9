/*
 * Runs an enemy that homes in on the object tagged Player and gets faster the longer it lives and
 * each time a new wave hits it. It bursts into eight debris pieces when it touches the player or
 * when no player exists. Update drives the speed, animation and movement, while the trigger
 * handler reacts to waves, the player and the boundary.
 */
using UnityEngine;

public class EnemyDeathChaser : MonoBehaviour {

    public GameObject debris;
    private GameObject player;
    /// <summary>
    /// Units per second passed to MoveTowards; it starts at 1 and only grows, by 0.2 per second
    /// plus 0.2 per distinct wave hit, so after 10 seconds and two waves it is 1 + 2 + 0.4 = 3.4.
    /// </summary>
    private float speed = 1.0f;
    private const float SPEED_INCRIMENT = 0.2f;

    // Start is called before the first frame update
    void Start() {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update() {
        if (player == null) {
            // Destroy takes effect at the end of the frame, so the lines below still run this
            // frame, and ChasePlayer looks the player up again.
            DestroyDeathChaser();
        }
        // Animation speed is scaled down from the chase speed: at speed 1 it is about 0.29, and at
        // 3.5 it reaches 1.
        GetComponent<AnimationManager>().movingSpeed = speed / 3.5f;
        ChasePlayer();

        speed += (SPEED_INCRIMENT * Time.deltaTime);
    }

    private void ChasePlayer() {
        if (player == null) {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (player != null) {
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        // Speed rises only once the enemy has entered the playfield, and the wave-number check
        // stops one wave from raising it more than once.
        if (collision.gameObject.tag == "Wave" && GetComponent<LockEnemyInPlayfield>().enteredPlayfield
                && GetComponent<NumberOfLastWave>().lastWaveToHit != collision.GetComponent<AssignWaveNumber>().waveNumber) {
            GetComponent<NumberOfLastWave>().lastWaveToHit = collision.GetComponent<AssignWaveNumber>().waveNumber;
            speed += SPEED_INCRIMENT;
        }
        if (collision.gameObject.tag == "Player") {
            DestroyDeathChaser();
        }
        if (collision.gameObject.tag == "Boundry") {
            GetComponent<LockEnemyInPlayfield>().enteredPlayfield = true;
        }
    }

    public void DestroyDeathChaser() {
        for (int i = 0; i < 8; i++) {
            // Pebbles go out in the four axis and four diagonal directions; a diagonal push of
            // 0.0125 per axis totals about 0.018, a little stronger than the 0.01 axis pushes.
            GameObject pebble = Instantiate(debris, transform.position, Quaternion.identity);
            if (i == 0) {
                pebble.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.01f, 0));
            } else if (i == 1) {
                pebble.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 0.01f));
            } else if (i == 2) {
                pebble.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -0.01f));
            } else if (i == 3) {
                pebble.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.01f, 0));
            } else if (i == 4) {
                pebble.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0125f, 0.0125f));
            } else if (i == 5) {
                pebble.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0125f, -0.0125f));
            } else if (i == 6) {
                pebble.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0125f, 0.0125f));
            } else if (i == 7) {
                pebble.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0125f, -0.0125f));
            }
        }
        Destroy(gameObject);
    }

}

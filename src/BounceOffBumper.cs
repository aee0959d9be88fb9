/*
 * Knocks an object away from a bumper and lets it slide to a stop. A trigger hit with a "Bumper"
 * tagged object stops PostWaveMovement, points a unit direction away from the bumper's centre and
 * refills speed. Update then moves the object along that direction while speed decays. Hitting a
 * named boundary mirrors the direction so the slide turns back inward.
 */
using UnityEngine;

public class BounceOffBumper : MonoBehaviour
{
    private GameObject gameManager;
    private float xDirection;
    private float yDirection;
    public float speed = MAX_SPEED;
    private const float MAX_SPEED = 1.8f;
    private float slowTimeScale = 0.4f;
    public bool beenBumped;
    private GameObject audioManager;
    
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos = transform.position;
        // In slowed time, the step uses slowTimeScale in place of speed, so the object moves at a
        // steady 0.4 units per second until speed runs out.
        if (gameManager.GetComponent<TimeManager>().slowedDown == true && speed != 0)
        {
            pos.x += xDirection * (Time.deltaTime * slowTimeScale);
            pos.y += yDirection * (Time.deltaTime * slowTimeScale);
        } else if (gameManager.GetComponent<TimeManager>().slowedDown == false && speed != 0)
        {
            pos.x += xDirection * (Time.deltaTime * speed);
            pos.y += yDirection * (Time.deltaTime * speed);
        }

        // Speed drops by deltaTime whether or not time is slowed, so a bump from 1.8 lasts 1.8 s
        // and covers 1.8² / 2 = 1.62 units at normal speed.
        speed -= Time.deltaTime;

        // A new wave push ends the bounce at once.
        if(speed <= 0 || gameObject.GetComponent<PostWaveMovement>().postWaveMoving == true)
        {
            speed = 0;
            beenBumped = false;
        }

        transform.position = pos;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The two named spawn objects never bounce or play the bumper sound.
        if (col.gameObject.tag == "Bumper" && gameObject.name != "SpawnTestObject(Clone)" && gameObject.name != "WarpSpawn(Clone)")
        {
            audioManager.GetComponent<PlayBumperSound>().playSound = true;
            gameObject.GetComponent<PostWaveMovement>().postWaveMoving = false;
            gameObject.GetComponent<PostWaveMovement>().xSpeed = 0;
            gameObject.GetComponent<PostWaveMovement>().ySpeed = 0;
            // Normalising keeps the direction at unit length, so speed alone sets the distance
            // moved.
            Vector2 awayFromBumper = (transform.position - col.gameObject.transform.position).normalized;
            xDirection = awayFromBumper.x;
            yDirection = awayFromBumper.y;
            beenBumped = true;
            speed = MAX_SPEED;
        }

        if(col.gameObject.tag == "Boundry")
        {
            GetComponent<WallCollisionCheck>().wallCollision = true;
        }

        // Setting the sign from abs forces motion away from the named wall, whatever the incoming
        // direction.
        if(col.gameObject.name == "LeftBoundry")
        {
            xDirection = Mathf.Abs(xDirection);
        } else if (col.gameObject.name == "RightBoundry")
        {
            xDirection = Mathf.Abs(xDirection) * -1;
        } else if (col.gameObject.name == "TopBoundry")
        {
            yDirection = Mathf.Abs(yDirection) * -1;
        } else if (col.gameObject.name == "BottomBoundry")
        {
            yDirection = Mathf.Abs(yDirection);
        }
    }

    void OnTriggerStay2D (Collider2D  col)
    {
        // While the object still overlaps a bumper, the push is re-applied and speed refilled on
        // each physics step until it leaves. This path plays no sound and skips the name check.
        if (col.gameObject.tag == "Bumper")
        {
            gameObject.GetComponent<PostWaveMovement>().postWaveMoving = false;
            gameObject.GetComponent<PostWaveMovement>().xSpeed = 0;
            gameObject.GetComponent<PostWaveMovement>().ySpeed = 0;
            Vector2 awayFromBumper = (transform.position - col.gameObject.transform.position).normalized;
            xDirection = awayFromBumper.x;
            yDirection = awayFromBumper.y;
            beenBumped = true;
            speed = MAX_SPEED;
        }
    }
}

using UnityEngine;

public class LevelMine : MonoBehaviour {

    //PUBLIC
    public GameObject debris;
    public bool active;

    //PRIVATE
    private GameObject player;
    private float timeToActive = MAX_TIMER;
    private float alphaChangeSpeed = 3f;
    private Color tempColor;
    private bool goingUp;

    //PRIVATE CONST
    private const float MAX_TIMER = 3;

    // Use this for initialization
    void Start () {
        tempColor = GetComponent<SpriteRenderer>().color;
        player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {

        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        // The mine is harmless for its first 3 seconds and can never be disarmed again afterwards.
        if (timeToActive > 0)
        {
            timeToActive -= Time.deltaTime;
        }
        else
        {
            active = true;
        }

        // While arming, the alpha swings between 0.5 and 1 at 3 per second, about a third of a
        // second each way.
        if (!active)
        {
            if (tempColor.a <= 0.5f)
            {
                goingUp = true;
            }
            else if (tempColor.a >= 1f)
            {
                goingUp = false;
            }

            if (goingUp)
            {
                tempColor.a += alphaChangeSpeed * Time.deltaTime;
            }
            else
            {
                tempColor.a -= alphaChangeSpeed * Time.deltaTime;
            }
        }
        else
        {
            tempColor.a = 1;
        }

        GetComponent<SpriteRenderer>().color = tempColor;
    }

    //collides with the player and kills them (unless they have invincibilty active, which is essentially the player using a bomb state
    void OnTriggerEnter2D (Collider2D collision)
    {
        // Kills only the tagged player, only once armed, and never while the player is invincible.
        if (collision.gameObject == player && !player.GetComponent<KillPlayer>().invincable && active)
        {
            player.GetComponent<KillPlayer>().dead = true;
        }
    }
}

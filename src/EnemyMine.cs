using UnityEngine;

/// <summary>
/// Mine that bursts into eight debris pieces when an unprotected player touches it or when the
/// level number changes.
/// </summary>
public class EnemyMine : MonoBehaviour {
    public GameObject debris;
    //Bullet speed
    private float bulletSpeed = 3;

    //Game objects for destroying mine on level change
    private GameObject player;
    private GameObject gameManager;
    private int currentLevel;
    private GameObject audioManager;

    // Start is called before the first frame update
    void Start() {
        player = GameObject.FindGameObjectWithTag("Player");
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");

        // Level is captured once at spawn; any later change to levelNumber makes the mine explode.
        currentLevel = gameManager.GetComponent<LevelManager>().levelNumber;
    }

    // Update is called once per frame
    void Update() {
        // Destroy the mine when a new level spawns from a mine laid by another enemy
        if (currentLevel != gameManager.GetComponent<LevelManager>().levelNumber) {
            selfExplode();
        }
    }

    // Trigger enter function to explode when the player touches the mine
    private void OnTriggerEnter2D(Collider2D collision) {
        //Hit by player
        if (collision.gameObject.tag == "Player" && !player.GetComponent<KillPlayer>().invincable) {
            // An invincible player passes over the mine without setting it off.
            selfExplode();
        }
    }

    private void selfExplode() {
        // Each piece gets 2 on every axis it moves along, so the four diagonal pieces travel about
        // 2.83 against 2 for the straight ones.
        for (int i = 0; i < 8; i++) {
            GameObject pebble = Instantiate(debris, transform.position, Quaternion.identity);
            if (i == 0) {
                // Shoot to the right
                pebble.GetComponent<BulletBehavior>().xSpeed = 2f;
            } else if (i == 1) {
                // Shoot up
                pebble.GetComponent<BulletBehavior>().ySpeed = 2f;
            } else if (i == 2) {
                // Shoot down
                pebble.GetComponent<BulletBehavior>().ySpeed = -2f;
            } else if (i == 3) {
                // Shoot to the left
                pebble.GetComponent<BulletBehavior>().xSpeed = -2f;
            } else if (i == 4) {
                // Shoot diagonally right and up
                pebble.GetComponent<BulletBehavior>().xSpeed = 2f;
                pebble.GetComponent<BulletBehavior>().ySpeed = 2f;
            } else if (i == 5) {
                // Shoot diagonally left and up
                pebble.GetComponent<BulletBehavior>().xSpeed = -2f;
                pebble.GetComponent<BulletBehavior>().ySpeed = 2f;
            } else if (i == 6) {
                // Shoot diagonally right and down
                pebble.GetComponent<BulletBehavior>().xSpeed = 2f;
                pebble.GetComponent<BulletBehavior>().ySpeed = -2f;
            } else if (i == 7) {
                // Shoot diagonally left and down
                pebble.GetComponent<BulletBehavior>().xSpeed = -2f;
                pebble.GetComponent<BulletBehavior>().ySpeed = -2f;
            }
        }
        audioManager.GetComponent<PlayEnemySmallExplosionSound>().playSound = true;
        Destroy(gameObject);
    }
}

/*
 * Counts a random fuse down only while the spawner reports it is ready for all spawns. When the
 * fuse runs out, the mine releases four diagonal bullets from its position, flags the small
 * explosion sound on the audio manager and removes itself. While the time manager reports
 * slowdown, the fuse runs at 0.4 of real time.
 */
using UnityEngine;

public class EnemyDroppedMine : MonoBehaviour {
    public GameObject bullet;


    /// <summary>
    /// Seconds left before detonation, drawn in Start from 8 to 15; it is never reset, so a spawn
    /// pause only delays the blast.
    /// </summary>
    private float explodeTimer;

    private const float MIN_TIMER = 8f;
    private const float MAX_TIMER = 15f;

    private float slowTimeScale = 0.4f;

    private GameObject audioManager;

    private GameObject gameManager;

    private float bulletSpeed = 1.5f;

    // Start is called before the first frame update
    void Start() {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        explodeTimer = Random.Range(MIN_TIMER, MAX_TIMER);

        audioManager = GameObject.FindGameObjectWithTag("AudioManager");
    }

    // Update is called once per frame
    void Update() {
        if (gameManager.GetComponent<SpawnEnemy>().readyForAllSpawn) {
            if (gameManager.GetComponent<TimeManager>().slowedDown) {
                // At the slowed rate, a fuse of 8 takes 8 / 0.4 = 20 seconds of real time.
                explodeTimer -= (Time.deltaTime * slowTimeScale);
            } else {
                explodeTimer -= Time.deltaTime;
            }
        }

        // Destroy is deferred to the end of the frame, so this block runs once and the object is
        // gone by the next Update.
        if (explodeTimer <= 0) {
            // Create 4 bullets in four directions to fire at the player
            for (int i = 0; i < 4; i++) {
                // Every bullet starts at the mine's centre with no rotation, so its direction
                // comes only from the speeds set below.
                GameObject newBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                if (i == 0) {
                    // Shoot diagonally right and up
                    newBullet.GetComponent<BulletBehavior>().xSpeed = bulletSpeed;
                    newBullet.GetComponent<BulletBehavior>().ySpeed = bulletSpeed;
                } else if (i == 1) {
                    // Shoot diagonally left and up
                    newBullet.GetComponent<BulletBehavior>().xSpeed = -bulletSpeed;
                    newBullet.GetComponent<BulletBehavior>().ySpeed = bulletSpeed;
                } else if (i == 2) {
                    // Shoot diagonally right and down
                    newBullet.GetComponent<BulletBehavior>().xSpeed = bulletSpeed;
                    newBullet.GetComponent<BulletBehavior>().ySpeed = -bulletSpeed;
                } else if (i == 3) {
                    // Shoot diagonally left and down
                    newBullet.GetComponent<BulletBehavior>().xSpeed = -bulletSpeed;
                    newBullet.GetComponent<BulletBehavior>().ySpeed = -bulletSpeed;
                }
            }

            audioManager.GetComponent<PlayEnemySmallExplosionSound>().playSound = true;

            Destroy(gameObject);
        }
    }
}

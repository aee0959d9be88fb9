/*
 * Handles the player's death on trigger contact. Unless the player is invincible or the touching
 * object is in a push cooldown, contact with an enemy, roamer, projectile, death chaser, mine or
 * active level mine spawns five debris objects and clears every PowerUp-tagged object. It then
 * updates lives, power-ups and bombs on the game manager and destroys the player.
 */
using UnityEngine;

public class KillPlayer : MonoBehaviour
{
    public GameObject debris;
    private float debrisSpeed = 2f;
    private float diagDebrisSpeed = 1.75f;
    public bool dead;
    public bool invincable;
    GameObject gameManager;

    // Use this for initialization
    void Start ()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }
    
    void Update ()
    {
        if(invincable)
        {
            // Set each frame while invincable is true, so the death chaser timer is held reset for
            // the whole invincibility window that iFrameManager sets up.
            gameManager.GetComponent<LevelTimer>().resetDeathChaserTimer = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //If player isn't invincable
        if (!invincable)
        {
            //If player is't cooling down
            if (!(col.gameObject.GetComponent<ManagePushCoolDown>() != null && col.gameObject.GetComponent<ManagePushCoolDown>().coolingDown))
            {
                //If player is hit by enemy or projectile that isn't invincable
                if (((col.gameObject.tag == "Enemy" || col.gameObject.tag == "Roamer") && col.gameObject.name != "WarpSpawn(Clone)" && !invincable)|| col.gameObject.tag == "Projectile" || col.gameObject.name == "DeathChaser(Clone)"
                    || col.gameObject.tag == "Mine" || (col.gameObject.tag == "LevelMine" && col.gameObject.GetComponent<LevelMine>().active))
                {
                    // WarpSpawn(Clone) is excluded even though it is tagged Enemy or Roamer, and
                    // LevelMine only kills while its active flag is set.
                    dead = true;

                    //Instantiate Debris
                    for (int i = 0; i < 5; i++)
                    {
                        Instantiate(debris, transform.position, Quaternion.identity);
                    }

                    GameObject[] powerUps = GameObject.FindGameObjectsWithTag("PowerUp");
                    foreach (GameObject p in powerUps)
                    {
                        Destroy(p);
                    }

                    gameManager.GetComponent<LiveManager>().playDeathSound = true;

                    gameManager.GetComponent<LiveManager>().numberOfLives -= 1;
                    gameManager.GetComponent<TimeManager>().powerUpEnabled = false;
                    gameManager.GetComponent<PowerUpManager>().biggerWaveEnabled = false;
                    // Bombs are topped up to at least 10 on death: 3 becomes 10, while 12 is left
                    // as is.
                    if (gameManager.GetComponent<BombManager>().bombCount <= 10)
                    {
                        gameManager.GetComponent<BombManager>().bombCount = 10;
                    }

                    // Removing the Player-tagged object is what RespawnPlayer watches for to start
                    // its respawn countdown.
                    Destroy(gameObject);
                }
            }
        }
    }
}

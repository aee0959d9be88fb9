using UnityEngine;

public class ExplodeEnemy : MonoBehaviour {
    //PUBLIC
    public int explosionID; //the id of the explosion chain this object was caught in
    public GameObject explosion;
    public GameObject pointWorthLabel;
    public GameObject gameManager;

    //PRIVATE
    private GameObject thisExplosion;
    private GameObject thisText;    //the text that shows the amount you get when you destroy an enemy

    //PRIVATE CONST
    const int EXPL_SCORE_INCREMENT = 25;
    const int ROAMER_SCORE_INCREMENT = 1;
    const int BULLET_SCORE_INCREMENT = 0;


    // Use this for initialization
    void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //destroys the object when it collides with an explosion
    /*The new explosion takes the id of the explosion that hit this object.
     * 
     * If this object is an enemy bullet, the new explosion is worth what the chain is already worth.
     * 
     * If this object is a roamer or a spawn, the new explosion is worth one more than the chain.
     * 
     * Any other enemy makes the new explosion worth 25 more than the chain.
     */
    void OnTriggerEnter2D (Collider2D collision)
    {
        ///This makes sure it triggers, when the enemy gets in the way of an explosion (in case its going to explode otherwise
        if (collision.tag == "EnemyExplosion" || collision.tag == "PlayerExplosion")
        {
            // The new explosion carries the chain's ID, so any enemy it catches adds to the same
            // chain counter.
            thisExplosion = Instantiate(explosion, transform.position, Quaternion.identity);
            //This checks if this object is an enemy bullet
            if (gameObject.name == "EnemyBullet(Clone)")
            {
                //sets the new explosion's ID to the colliding object's ID
                explosionID = collision.gameObject.GetComponent<ExplosionIDStorage>().explosionID;
                thisExplosion.GetComponent<ExplosionIDStorage>().explosionID = explosionID;

                //tells the manager that this id is the last one used
                gameManager.GetComponent<ExplosionManager>().lastExplosionID = explosionID;
                    
                //sets the explosion's worth score to what the counter for that explosion is
                thisExplosion.GetComponent<ExplosionWorth>().pointWorth = gameManager.GetComponent<ExplosionManager>().explosionNumber[explosionID];

                //sets the counter to that worth score
                gameManager.GetComponent<ExplosionManager>().explosionNumber[explosionID] = thisExplosion.GetComponent<ExplosionWorth>().pointWorth;
            }
            //basically the same thing here, except it checks if this object is an enemy roamer or spawn, and ups the point worth of the chain 1 more, so that the player
            //gets 1 more point for killing it
            else if (gameObject.name == "EnemyRoamer(Clone)" || gameObject.name == "EnemySpawn(Clone)" || gameObject.name == "EnemyClusterSpawn(Clone)")
            {
                explosionID = collision.gameObject.GetComponent<ExplosionIDStorage>().explosionID;
                thisExplosion.GetComponent<ExplosionIDStorage>().explosionID = explosionID;

                gameManager.GetComponent<ExplosionManager>().lastExplosionID = explosionID;

                //sets the explosion's worth score to one more than what the counter for that explosion is
                //this one gets one more point, because it has a base explosion worth of 1 as well.
                thisExplosion.GetComponent<ExplosionWorth>().pointWorth = gameManager.GetComponent<ExplosionManager>().explosionNumber[explosionID] + ROAMER_SCORE_INCREMENT;

                //sets the counter to that worth score (which is one higher than it was)
                gameManager.GetComponent<ExplosionManager>().explosionNumber[explosionID] = thisExplosion.GetComponent<ExplosionWorth>().pointWorth;
            }
            else
            {
                explosionID = collision.gameObject.GetComponent<ExplosionIDStorage>().explosionID;
                thisExplosion.GetComponent<ExplosionIDStorage>().explosionID = explosionID;

                gameManager.GetComponent<ExplosionManager>().lastExplosionID = explosionID;

                //sets the explosion's worth score to 25 more than what the counter for that explosion is (for being an enemy).
                thisExplosion.GetComponent<ExplosionWorth>().pointWorth = gameManager.GetComponent<ExplosionManager>().explosionNumber[explosionID] + EXPL_SCORE_INCREMENT;

                //sets the counter to that worth score (which is 25 higher than it was)
                gameManager.GetComponent<ExplosionManager>().explosionNumber[explosionID] = thisExplosion.GetComponent<ExplosionWorth>().pointWorth;
            }

            thisText = Instantiate(pointWorthLabel, transform.position, Quaternion.identity);
            // The floating label shows this explosion's own worth, not the chain's running total.
            thisText.GetComponent<ManagePointWorthDisplay>().pointsToDisplay = thisExplosion.GetComponent<ExplosionWorth>().pointWorth;

            //resets their death chaser timer (so they don't just wander off into the badlands)
            gameManager.GetComponent<LevelTimer>().resetDeathChaserTimer = true;
            
            ActiviateAchievements();
            GameObject.FindGameObjectWithTag("AudioManager").GetComponent<PlayEnemyExplosionSound>().playSound = true;

            // Destroying the object right away means one explosion can set this off only once.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Called when this object explodes; kinds that match no name report nothing.
    /// </summary>
    private void ActiviateAchievements()
    {
        //reports the kill of each kind of enemy to the achievement manager
        if (gameObject.name == "EnemyBouncer(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledBouncer();
        }
        else if (gameObject.name == "EnemyCharger(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledCharger();
        }
        else if (gameObject.name == "EnemyChaser(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledChaser();
        }
        else if (gameObject.name == "EnemyCluster(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledCluster();
        }
        else if (gameObject.name == "EnemyClusterSpawn(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledClusterSpawn();
        }
        else if (gameObject.name == "EnemyExploder(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledExploder();
        }
        else if (gameObject.name == "EnemyFourwayShooter(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledFourwayShooter();
        }
        else if (gameObject.name == "EnemyMineDropper(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledMineDropper();
        }
        else if (gameObject.name == "EnemyPatroller(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledPatroller();
        }
        else if (gameObject.name == "EnemyRandomShooter(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledRandomShooter();
        }
        else if (gameObject.name == "EnemyRandomThreewayShooter(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledThreewayShooter();
        }
        else if (gameObject.name == "EnemyRoamer(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledRoamer();
        }
        else if (gameObject.name == "EnemySpawn(Clone)")
        {
            //update the spawns tha tare currently on the playfield.
            gameManager.GetComponent<SpawnedCounter>().count--;
            gameManager.GetComponent<AchievementManager>().KilledEnemySpawn();
        }
        else if (gameObject.name == "EnemySpawner(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledSpawner();
        }
        else if (gameObject.name == "EnemyTargetedShooter(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledTargetedShooter();
        }
        else if (gameObject.name == "EnemyWanderer(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledWanderer();
        }
        else if (gameObject.name == "EnemyWanderThenChase(Clone)")
        {
            gameManager.GetComponent<AchievementManager>().KilledWandererChaser();
        }
    }

    //does not do anything at the moment
    void OnTriggerStay2D(Collider2D collision)
    {
       
    }

    //does not do anything at the moment
    void OnTriggerExit2D(Collider2D collision)
    {
       
    }
}

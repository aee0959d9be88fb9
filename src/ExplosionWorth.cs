/*
 * Credits an explosion's pointWorth, which ExplodeEnemy sets right after spawning it, to the game
 * manager's total points and to the bomb meter, once at Start.
 */
using UnityEngine;

public class ExplosionWorth : MonoBehaviour {

    //PUBLIC
    public int pointWorth;
    public GameObject gameManager;

    //PRIVATE
    private GameObject bombMeter;
    private const int BOMB_METER_OFFSET = 16;


    // Use this for initialization
    void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        gameManager.GetComponent<PointsManager>().totalPoints += pointWorth;

        bombMeter = GameObject.FindGameObjectWithTag("BombMeter");
        // Integer division: a worth of 50 gives 3, and any worth under 16 gives 0.
        bombMeter.GetComponent<BombMeterManager>().comboIncrement = pointWorth / BOMB_METER_OFFSET;
	}

    // Update is called once per frame
    void Update() {
        
    }
}

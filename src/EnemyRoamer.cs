using UnityEngine;

/// <summary>
/// Moves along one axis direction at a fixed speed; it has no wall handling of its own.
/// </summary>
public class EnemyRoamer : MonoBehaviour {

    private GameObject gameManager;

    /// <summary>
    /// Multiplier on deltaTime during slow motion, so movement runs at 40% speed.
    /// </summary>
    private float slowTimeScale = 0.4f;

	//Speed of movement
	private const float SPEED_INCREMENT = 2.1f;
	
	/// <summary>
	/// Any value but the four direction words leaves the enemy still with its animation speed
	/// unchanged.
	/// </summary>
	public string movementDirection; //Specifies which way the enemy is currently moving

        // Use this for initialization
        void Start () {
            gameManager = GameObject.FindGameObjectWithTag("GameManager");
        }
	
	// Update is called once per frame
	void Update () {
		//Set Anim to the current move speed
		if (movementDirection == "right" || movementDirection == "up") {
			// Only the sign reaches the animation, so "up" faces like "right" and "down" like
			// "left".
			GetComponent<AnimationManager> ().movingSpeed = SPEED_INCREMENT;
		} else if (movementDirection == "left" || movementDirection == "down") {
			GetComponent<AnimationManager> ().movingSpeed = -SPEED_INCREMENT;
		}

		//Check if it is ok to move
		if(GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true && GetComponent<MoveEnemyIntoArena>().continueStraightMovement == false && GetComponent<PostWaveMovement>().postWaveMoving == false)
		{
			// Unlike EnemyPatroller, this gate ignores being bumped, so the roamer keeps moving
			// during a bumper bounce.
			Vector2 enemyPos = transform.position;

            if (gameManager.GetComponent<TimeManager>().slowedDown == true)
            {
                if (movementDirection == "right")
                    enemyPos.x += SPEED_INCREMENT * (Time.deltaTime * slowTimeScale); //Move right
                if (movementDirection == "left")
                    enemyPos.x -= SPEED_INCREMENT * (Time.deltaTime * slowTimeScale); //Move left
                if (movementDirection == "down")
                    enemyPos.y -= SPEED_INCREMENT * (Time.deltaTime * slowTimeScale); //Move down
                if (movementDirection == "up")
                    enemyPos.y += SPEED_INCREMENT * (Time.deltaTime * slowTimeScale); //Move up
            }
            else
            {
                if (movementDirection == "right")
                    enemyPos.x += SPEED_INCREMENT * Time.deltaTime; //Move right
                if (movementDirection == "left")
                    enemyPos.x -= SPEED_INCREMENT * Time.deltaTime; //Move left
                if (movementDirection == "down")
                    enemyPos.y -= SPEED_INCREMENT * Time.deltaTime; //Move down
                if (movementDirection == "up")
                    enemyPos.y += SPEED_INCREMENT * Time.deltaTime; //Move up
            }

			transform.position = enemyPos;
		}
	}
}

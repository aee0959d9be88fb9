using UnityEngine;

/// <summary>
/// Moves the enemy in one of four axis directions at a fixed speed, and flips that direction when
/// it hits an arena wall.
/// </summary>
public class EnemyPatroller : MonoBehaviour {

    private GameObject gameManager;

    /// <summary>
    /// Multiplier on deltaTime while the TimeManager reports slow motion, so movement runs at 40%
    /// speed.
    /// </summary>
    private float slowTimeScale = 0.4f;

    private Rigidbody2D rb;

	//Speed of movement
	private const float SPEED_INCREMENT = 2.1f;
	
	/// <summary>
	/// Expected values are "left", "right", "up" or "down"; any other value, including empty,
	/// leaves the enemy still and does not update the animation speed.
	/// </summary>
	public string movementDirection; //Specifies which way the enemy is currently moving

    void Start()
    {
        rb = (Rigidbody2D)GetComponent("Rigidbody2D");
        gameManager = GameObject.FindGameObjectWithTag("GameManager");

		if(GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true) //The enemy has just entered from off-screen
		{
			// Random.Range with int arguments excludes the upper bound, so this yields 1 to 4, one
			// per direction.
			int movementStart = Random.Range(1, 5); //Start the enemy out by moving in a random direction
			if(movementStart == 1) //Move left
				movementDirection = "left";
			else if(movementStart == 2) //Move right
				movementDirection = "right";
			else if(movementStart == 3) //Move up
				movementDirection = "up";
			else if(movementStart == 4) //Move down
				movementDirection = "down";
		}
    }

	void Update()
	{
		//Set Anim to the current move speed
		if (movementDirection == "right" || movementDirection == "up") {
			// The animation only gets a sign, so "up" reads as rightward and "down" as leftward
			// for facing purposes.
			GetComponent<AnimationManager> ().movingSpeed = SPEED_INCREMENT;
		} else if (movementDirection == "left" || movementDirection == "down") {
			GetComponent<AnimationManager> ().movingSpeed = -SPEED_INCREMENT;
		}

		//Check if it is ok to move
		if(GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true && GetComponent<MoveEnemyIntoArena>().continueStraightMovement == false && 
			GetComponent<PostWaveMovement>().postWaveMoving == false && GetComponent<BounceOffBumper>().beenBumped == false)
		{
            // Position is edited directly rather than through the rigidbody, so this movement
            // bypasses physics velocity.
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

	/// <summary>
	/// Walls only act after the enemy has entered the playfield, so an enemy arriving from
	/// off-screen can pass through them.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) //Collision Event
    {
        if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true) //The Enemy has entered the playfield
		{
            Vector2 newVelocity = rb.velocity;

			if (col.gameObject.name == "LeftBoundry") //Collided with left wall
            {
                // Taking the absolute value forces the sign toward the playfield even if the hit
                // repeats, where a plain negation could flip back into the wall.
                newVelocity.x = Mathf.Abs(newVelocity.x); //Move right
                // Direction only changes when heading into this wall, so an enemy moving along it
                // keeps its course.
                if (movementDirection == "left")
					movementDirection = "right";
			}
            else if (col.gameObject.name == "RightBoundry") //Collided with right wall
            {
                newVelocity.x = Mathf.Abs(newVelocity.x) * -1; //Move left
                if (movementDirection == "right")
					movementDirection = "left";
			}
            else if (col.gameObject.name == "TopBoundry") //Collided with upper wall
            {
                newVelocity.y = Mathf.Abs(newVelocity.y) * -1; //Move down
                if (movementDirection == "up")
					movementDirection = "down";
			}
            else if (col.gameObject.name == "BottomBoundry") //Collided with bottom wall
            {
                newVelocity.y = Mathf.Abs(newVelocity.y); //Move up
                if (movementDirection == "down")
					movementDirection = "up";
			}

            rb.velocity = newVelocity;
        }
    }
}

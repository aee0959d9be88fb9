/*
 * Moves an enemy in a straight diagonal line at a fixed random speed and bounces it off the four
 * named boundary triggers. It moves only once LockEnemyInPlayfield reports it has entered and none
 * of MoveEnemyIntoArena, PostWaveMovement or BounceOffBumper is driving it. It runs at 0.4 of
 * normal speed while TimeManager reports slowed time. Contact with a Boundry-tagged trigger is
 * reported through WallCollisionCheck until the exit.
 */
using UnityEngine;

public class EnemyBouncer : MonoBehaviour {
	
	GameObject gameManager;
	
	Rigidbody2D rb;
	private float xSpeed;
	private float ySpeed;
	private float originalXSpeed;
	private float originalYSpeed;
	private float slowTimeScale = 0.4f;
	
	private const float MAX_SPEED = 1.5f;
	private const float MIN_SPEED = 0.5f;
	
	
	
	void Start () {
		rb = gameObject.GetComponent<Rigidbody2D>();
		
		// Both speeds start at 0, so the loop runs at least once. It redraws until each component
		// has magnitude at least 0.5: for example (1.2, 0.3) is rejected.
		while ((xSpeed > -MIN_SPEED && xSpeed < MIN_SPEED) || (ySpeed > -MIN_SPEED && ySpeed < MIN_SPEED)) {
			xSpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
			ySpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
		}
		originalXSpeed = xSpeed;
		originalYSpeed = ySpeed;
		
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
	}
	
	void Update () {
		if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !gameObject.GetComponent<MoveEnemyIntoArena>().continueStraightMovement && !gameObject.GetComponent<PostWaveMovement>().postWaveMoving && !gameObject.GetComponent<BounceOffBumper>().beenBumped) {
			gameObject.GetComponent<AnimationManager>().movingSpeed = originalXSpeed;
			
			Vector2 pos = transform.position;
			if (gameManager.GetComponent<TimeManager>().slowedDown) {
				// With speed 1.2 and a 0.02 s frame, slowed movement is 1.2 × 0.02 × 0.4 = 0.0096
				// units instead of 0.024.
				pos.x += originalXSpeed * (Time.deltaTime * slowTimeScale);
				pos.y += originalYSpeed * (Time.deltaTime * slowTimeScale);
				
			}
			else {
				pos.x += originalXSpeed * Time.deltaTime;
				pos.y += originalYSpeed * Time.deltaTime;
			}
			transform.position = pos;
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield) {
			if (col.gameObject.tag == "Boundry") {
				gameObject.GetComponent<WallCollisionCheck>().wallCollision = true;
			}
			
			Vector2 newVelocity = rb.velocity;
			// Each wall forces its speed component to point inward instead of negating it, so
			// repeated triggers on the same wall keep the same direction. The Rigidbody2D velocity
			// gets the same treatment.
			if (col.gameObject.name == "LeftBoundry") {
				newVelocity.x = Mathf.Abs(newVelocity.x);
				if (originalXSpeed < 0f) {
					originalXSpeed = Mathf.Abs(originalXSpeed);
				}
			}
			else if (col.gameObject.name == "RightBoundry") {
				newVelocity.x = Mathf.Abs(newVelocity.x) * -1;
				if (originalXSpeed > 0f) {
					originalXSpeed = -originalXSpeed;
				}
			}
			if (col.gameObject.name == "TopBoundry") {
				newVelocity.y = Mathf.Abs(newVelocity.y) * -1;
				if (originalYSpeed > 0f) {
					originalYSpeed = -originalYSpeed;
				}
			}
			else if (col.gameObject.name == "BottomBoundry") {
				newVelocity.y = Mathf.Abs(newVelocity.y);
				if (originalYSpeed < 0f) {
					originalYSpeed = Mathf.Abs(originalYSpeed);
				}
			}
			rb.velocity = newVelocity;
		}
	}
	
	void OnTriggerExit2D(Collider2D col) {
		if (col.gameObject.tag == "Boundry") {
			gameObject.GetComponent<WallCollisionCheck>().wallCollision = false;
		}
	}
}

/*
 * Moves a fragment created by EnemyCluster. For its first two seconds it drifts on a small random
 * velocity; after that, once inside the playfield, it travels in a straight line at a larger
 * random speed and bounces off the named boundary triggers. Setting hitByWave from outside ends
 * the drift early. Both phases run at 0.4 speed while TimeManager reports slowed time, and contact
 * with Boundry-tagged triggers is reported through WallCollisionCheck.
 */
using UnityEngine;

public class EnemyClusterSpawn : MonoBehaviour {
	
	private float slowTimeScale = 0.4f;
	
	private const float MIN_EXPLODE_SPEED = 0.4f;
	private const float MAX_EXPLODE_SPEED = 0.7f;
	
	float rangeSelector;
	
	Vector2 velocity;
	const float MIN_DISTANCE = 2f;
	const float VEL_CAP = 2f;
	const float MAX_VEL = 1f;
	
	const float STARTNG_MAX_SPEED = 0.5f;
	private float startXSpeed;
	private float startYSpeed;
	public bool isChasing = false;
	/// <summary>
	/// Decreases by the full Time.deltaTime even when slowed, so the drift always lasts two seconds
	/// but covers only 0.4 of the distance in slowed time.
	/// </summary>
	private float timeBeforeNormalMovement = 2f;
	
	private bool resetVelocity;
	public bool hitByWave = false;
	public int firstWaveNumber;

	GameObject gameManager;
	private Rigidbody2D rb;
	private const float MAX_SPEED = 1f;
	private const float MIN_SPEED = 0.5f;
	
	private float xSpeed;
	private float ySpeed;
	private float originalXSpeed;
	private float originalYSpeed;

	// Use this for initialization
	void Start () {
		// Each drift component lies between -0.5 and 0.5 and may be close to zero, unlike the
		// later straight-line speed.
		startXSpeed = Random.Range(-STARTNG_MAX_SPEED, STARTNG_MAX_SPEED);
        startYSpeed = Random.Range(-STARTNG_MAX_SPEED, STARTNG_MAX_SPEED);
		
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		
		rb = GetComponent<Rigidbody2D>();
		
		// Both speeds start at 0, so this always draws at least once; it keeps each later
		// component's magnitude between 0.5 and 1.
		while ((xSpeed > -MIN_SPEED && xSpeed < MIN_SPEED) || (ySpeed > -MIN_SPEED && ySpeed < MIN_SPEED)) {
			xSpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
			ySpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
		}
		originalXSpeed = xSpeed;
		originalYSpeed = ySpeed;
	}
	
	// Update is called once per frame
	void Update () {
		timeBeforeNormalMovement -= Time.deltaTime;
		
		Vector2 pos = transform.position;
		// The drift is applied whether or not the fragment has entered the playfield; normal
		// movement waits for both the timer and the playfield.
		if (timeBeforeNormalMovement > 0f) {
            if (!gameManager.GetComponent<TimeManager>().slowedDown) {
				pos.x += startXSpeed * Time.deltaTime;
				pos.y += startYSpeed * Time.deltaTime;
			}
			else {
				pos.x += startXSpeed * (Time.deltaTime * slowTimeScale);
				pos.y += startYSpeed * (Time.deltaTime * slowTimeScale);
			}
		}
		transform.position = pos;
		
		
		if (timeBeforeNormalMovement <= 0f && gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !gameObject.GetComponent<PostWaveMovement>().postWaveMoving){
			isChasing = true;
			MoveEnemy();
		}
		
		// Zeroing the timer takes effect on the next frame, when it drops below 0 and normal
		// movement can start.
		if (hitByWave) {
			timeBeforeNormalMovement = 0f;
		}
		
		// The animation uses the straight-line x speed, even during the drift.
		gameObject.GetComponent<AnimationManager>().movingSpeed = originalXSpeed;
	}
	
	private void MoveEnemy() {
		// This also checks beenBumped, which the caller in Update does not.
		if (!gameObject.GetComponent<PostWaveMovement>().postWaveMoving && !gameObject.GetComponent<BounceOffBumper>().beenBumped) {
			Vector2 pos = transform.position;
			if (gameManager.GetComponent<TimeManager>().slowedDown) {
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
			// As with the other bouncing enemies, each wall forces its component inward rather
			// than negating it, so repeated triggers cannot turn the fragment back out.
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

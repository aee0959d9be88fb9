/*
 * Chases the player at a random 1–1.5 units/s, scaled by 0.4 in slowed time, under the same
 * playfield and movement-state gates as the other enemies. When it enters a trigger tagged Wave,
 * it splits into three clusterSpawn objects, each stamped with that wave's number. It also leaves
 * a clusterExplosion and requests the small-explosion sound, then destroys itself. Boundary
 * triggers only reflect the Rigidbody2D velocity, since the chase moves the transform directly.
 */
using UnityEngine;

public class EnemyCluster : MonoBehaviour {
	
	private float slowTimeScale = 0.4f;
	GameObject player;
	
	public GameObject clusterSpawn;
	public GameObject clusterExplosion;
	
	const float MIN_SPEED = 1f;
	const float MAX_SPEED = 1.5f;
	float speed;
	
	float rangeSelector;
	
	Vector2 velocity;
	const float MIN_DISTANCE = 2f;
	const float VEL_CAP = 2f;
	const float MAX_VEL = 1f;
	
	Rigidbody2D rb;
	
	bool hitByWave;
	GameObject gameManager;
	private GameObject audioManager;


	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		rb = gameObject.GetComponent<Rigidbody2D>();
		speed = Random.Range(MIN_SPEED, MAX_SPEED);
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		audioManager = GameObject.FindGameObjectWithTag("AudioManager");
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !gameObject.GetComponent<MoveEnemyIntoArena>().continueStraightMovement && !gameObject.GetComponent<PostWaveMovement>().postWaveMoving && !gameObject.GetComponent<BounceOffBumper>().beenBumped) {
			ChasePlayer();
		}
		
	}
	
	void ChasePlayer() {
		
		if (player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
		
		if (player != null) {
			if (gameManager.GetComponent<TimeManager>().slowedDown) {
				transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * (Time.deltaTime * slowTimeScale));
			}
			else {
				transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
			}
			
			
			// Here the animation speed is positive when the player is to the left and negative
			// otherwise.
			if (player.transform.position.x < transform.position.x) {
				gameObject.GetComponent<AnimationManager>().movingSpeed = speed;
			}
			else if (player.transform.position.x >= transform.position.x) {
				gameObject.GetComponent<AnimationManager>().movingSpeed = -speed;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield) {
			Vector2 newVelocity = rb.velocity;
			if (col.gameObject.name == "LeftBoundry") {
				newVelocity.x = Mathf.Abs(newVelocity.x);
			}
			else if (col.gameObject.name == "RightBoundry") {
				newVelocity.x = Mathf.Abs(newVelocity.x) * -1;
			}
			if (col.gameObject.name == "TopBoundry") {
				newVelocity.y = Mathf.Abs(newVelocity.y) * -1;
			}
			else if (col.gameObject.name == "BottomBoundry") {
				newVelocity.y = Mathf.Abs(newVelocity.y);
			}
			if (col.gameObject.tag == "Wave") {
				// All three children start at this exact position; their own Start gives each a
				// random drift so they spread out.
				for (int i = 0; i < 3; i++) {
					var newClusterSpawn = Instantiate(clusterSpawn, transform.position, Quaternion.identity);
					// The number is read from the colliding wave's AssignWaveNumber component.
					newClusterSpawn.GetComponent<EnemyClusterSpawn>().firstWaveNumber = col.GetComponent<AssignWaveNumber>().waveNumber;
				}
				Instantiate(clusterExplosion, transform.position, Quaternion.identity);
				audioManager.GetComponent<PlayEnemySmallExplosionSound>().playSound = true;
				// Destroy takes effect after the current frame, so the velocity assignment below
				// still runs on this call.
				Destroy(gameObject);
			}
			rb.velocity = newVelocity;
		}
	}
}

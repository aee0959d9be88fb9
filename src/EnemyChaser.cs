/*
 * Moves an enemy straight toward the player at a random speed between 0.5 and 1.5 units/s, or 0.4
 * of that while TimeManager reports slowed time. It moves only while inside the playfield and
 * while no entry, post-wave or bumper movement is active. Update sets the animation speed, and
 * ChasePlayer then points its sign toward the player's side.
 */
using UnityEngine;

public class EnemyChaser : MonoBehaviour {

	GameObject player;
	
	
	
	float speed;
	private float slowTimeScale = 0.4f;
	const float MIN_SPEED = 0.5f;
	const float MAX_SPEED = 1.5f;
	GameObject gameManager;
	
	float rangeSelector;
	
	Vector2 velocity;
	const float MIN_DISTANCE = 2f;
	const float VEL_CAP = 2f;
	const float MAX_VEL = 1f;


	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		speed = Random.Range(MIN_SPEED, MAX_SPEED);
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !gameObject.GetComponent<MoveEnemyIntoArena>().continueStraightMovement && !gameObject.GetComponent<PostWaveMovement>().postWaveMoving && !gameObject.GetComponent<BounceOffBumper>().beenBumped) {
			gameObject.GetComponent<AnimationManager>().movingSpeed = speed;
			ChasePlayer();
		}
	}
	
	void ChasePlayer() {
		
		// The player is searched for again whenever the reference is null.
		if (player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
		
		if (player != null) {
			if (gameManager.GetComponent<TimeManager>().slowedDown) {
				// MoveTowards never passes the target, so a step longer than the remaining
				// distance ends exactly on the player.
				transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * (Time.deltaTime * slowTimeScale));
			}
			else {
				transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
			}
			
			if (player.transform.position.x < transform.position.x) {
				gameObject.GetComponent<AnimationManager>().movingSpeed = -speed;
			}
			else if (player.transform.position.x >= transform.position.x) {
				gameObject.GetComponent<AnimationManager>().movingSpeed = speed;
			}
		}
	}
}

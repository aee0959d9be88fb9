/*
 * Drives a charging enemy through a repeating cycle. It drifts at a slow random velocity while a
 * random 4–8 s countdown runs, holds still for a one-second wind-up, then dashes at 8 units/s
 * toward where the player stood when the wind-up ended. The dash continues in a straight line
 * until the enemy, once inside the playfield, enters a trigger tagged Boundry, Wave or Bumper,
 * which calls ResetCharging. Update fetches the player, runs Charge, drifts through MoveEnemy
 * otherwise, and sets AnimationManager flags from the timers. Timers and movement run at 0.4 speed
 * while TimeManager reports slowed time.
 */
using UnityEngine;

public class EnemyCharger : MonoBehaviour {

	private GameObject player;
	
	private Vector3 lastPlayerPos;
	
	private float chargeTimer = 5f;
	/// <summary>
	/// These are public, so inspector values replace the defaults; Start and ResetCharging draw
	/// each countdown from this range.
	/// </summary>
	public float MIN_CHARGE_TIME = 4f;
	public float MAX_CHARGE_TIME = 8f;
	/// <summary>
	/// MAX_PAUSE_TIME is static, so it is set before any instance field initializer runs and
	/// pauseTimer starts at 1.
	/// </summary>
	private float pauseTimer = MAX_PAUSE_TIME;
	private static float MAX_PAUSE_TIME = 1f;
	
	/// <summary>
	/// Set once at the end of the wind-up; the dash does not follow the player afterwards.
	/// </summary>
	private Vector3 chargeDirection = Vector3.zero;
	
	public bool isCharging = false;
	private bool isPausing = false;
	private float slowTimeScale = 0.4f;
	
	private const float SPEED = 1f;
	private const float CHARGE_SPEED = 8f;
	
	private float randomXSpeed;
	private float randomYSpeed;
	private float oldXSpeed;
	private float oldYSpeed;
	private float changeTime;
	
	public bool inLeftWall = false;
	public bool inRightWall = false;
	public bool inTopWall = false;
	public bool inBottomWall = false;
	
	private const float MAX_CHANGE_TIME = 6f;
	private const float MIN_CHANGE_TIME = 4f;
	
	GameObject gameManager;
	
	private GameObject audioManager;
	
	Rigidbody2D rb;
	
	private const float MAX_SPEED = 1f;
	private const float MIN_SPEED = 0.25f;
	const float MAX_VEL = 1.5f;
	private float xSpeed;
	private float ySpeed;
	private float originalXSpeed;
	private float originalYSpeed;
	
	// Use this for initialization
	void Start () {
		audioManager = GameObject.FindGameObjectWithTag("AudioManager");
		chargeTimer = Random.Range(MIN_CHARGE_TIME, MAX_CHARGE_TIME);
		
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		
		rb = GetComponent<Rigidbody2D>();
		
		// Same rejection draw as a straight-moving enemy, but each component's magnitude lies
		// between 0.25 and 1.
		while ((xSpeed > -MIN_SPEED && xSpeed < MIN_SPEED) || (ySpeed > -MIN_SPEED && ySpeed < MIN_SPEED)) {
			xSpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
			ySpeed = Random.Range(-MAX_SPEED, MAX_SPEED);
		}
		originalXSpeed = xSpeed;
		originalYSpeed = ySpeed;
	}
	
	// Update is called once per frame
	void Update () {
		// Looked up every frame; while it is null, Charge keeps the cycle at its start.
		player = GameObject.FindGameObjectWithTag("Player");

		if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield && !gameObject.GetComponent<MoveEnemyIntoArena>().continueStraightMovement && !gameObject.GetComponent<PostWaveMovement>().postWaveMoving && !gameObject.GetComponent<BounceOffBumper>().beenBumped) {
			Charge();
			// Drift is suppressed during both the wind-up and the dash.
			if (isCharging == false && isPausing == false && !gameObject.GetComponent<BounceOffBumper>().beenBumped) {
				MoveEnemy();
			}
		}
		
		// During the countdown the animation uses the negated drift x speed. In the wind-up, when
		// the countdown has expired but the dash hasn't begun, movingSpeed is 0 and the charging
		// flags are raised.
		if (chargeTimer > 0f && isCharging == false) {
			gameObject.GetComponent<AnimationManager>().movingSpeed = -originalXSpeed;
			gameObject.GetComponent<AnimationManager>().chargingAttack = false;
		}
		if (chargeTimer <= 0f && isCharging == false) {
		 	gameObject.GetComponent<AnimationManager>().movingSpeed = 0f;
			gameObject.GetComponent<AnimationManager>().chargingAttack = true;
			gameObject.GetComponent<AnimationManager>().hasCharged = true;
		}
		// Charge never refills pauseTimer itself. This refill, after Charge has started the dash,
		// gives the next wind-up a full second again and clears chargingAttack.
		if (pauseTimer <= 0f)
		{
			pauseTimer = MAX_PAUSE_TIME;
			gameObject.GetComponent<AnimationManager>().chargingAttack = false;
		}

		// The hitbox is shifted 0.12 sideways and mirrored whenever the sprite is flipped.
		if (GetComponent<SpriteRenderer>().flipX) {
			Vector2 offset = GetComponent<BoxCollider2D>().offset;
			offset.x = -0.12f;
			GetComponent<BoxCollider2D>().offset = offset;
		}
		else {
			Vector2 offset = GetComponent<BoxCollider2D>().offset;
			offset.x = 0.12f;
			GetComponent<BoxCollider2D>().offset = offset;
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if (gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield) {
			if (col.gameObject.tag == "Boundry") {
				gameObject.GetComponent<WallCollisionCheck>().wallCollision = true;
			}
			
			Vector2 newVelocity = rb.velocity;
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
			
			if (col.gameObject.tag == "Bumper") {
				changeTime = 0f;
			}
			
			// Any wall, wave or bumper contact during a wind-up or dash cancels it and starts a
			// fresh countdown.
			if (col.gameObject.tag == "Boundry" || col.gameObject.tag == "Wave" || col.gameObject.tag == "Bumper") {
				if (isCharging || isPausing) {
					ResetCharging();
				}
			}
		}
		
	}
	
	private void MoveEnemy() {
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
	
	/// <summary>
	/// Runs one frame of the cycle. Unslowed with chargeTimer at 5, the countdown reaches 0 after 5
	/// s, pauseTimer falls from 1 over the next second, and on the frame it reaches 0 the dash
	/// starts and chargeTimer is redrawn. While slowed each step takes 2.5 times as long.
	/// </summary>
	private void Charge() {
		if (player != null) {
			if (isCharging == false) {
				if (gameManager.GetComponent<TimeManager>().slowedDown) {
					chargeTimer -= Time.deltaTime * slowTimeScale;
				}
				else {
					chargeTimer -= Time.deltaTime;
				}
			}
			
			if (chargeTimer <= 0f) {
				if (gameManager.GetComponent<TimeManager>().slowedDown) {
					pauseTimer -= Time.deltaTime * slowTimeScale;
				}
				else {
					pauseTimer -= Time.deltaTime;
				}
				
				// The charging sound is requested only on the first wind-up frame, because
				// isPausing is set right after.
				if (isPausing == false) {
					audioManager.GetComponent<PlayEnemyChargingAttackSound>().playSound = true;
				}
				
				isPausing = true;
			}
			
			if (pauseTimer <= 0f && isPausing)
			{
				audioManager.GetComponent<PlayEnemyAttackSound>().playSound = true;
				chargeDirection = (player.transform.position - transform.position).normalized;
				chargeTimer = Random.Range(MIN_CHARGE_TIME, MAX_CHARGE_TIME);
				isPausing = false;
				isCharging = true;
			}
		}
		else
		{
			// Without a player a dash already under way keeps going, but no new one can build up.
			if (isCharging == false)
			{
				ResetCharging();
			}
		}
		
		if (isCharging) {
			if (gameManager.GetComponent<TimeManager>().slowedDown) {
				transform.position += chargeDirection * CHARGE_SPEED * (Time.deltaTime * slowTimeScale);
			}
			else {
				transform.position += chargeDirection * CHARGE_SPEED * Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Returns to the drifting state with a new random countdown and a full one-second pause.
	/// </summary>
	private void ResetCharging()
	{
		isCharging = false;
		isPausing = false;
		chargeTimer = Random.Range(MIN_CHARGE_TIME, MAX_CHARGE_TIME);
		pauseTimer = MAX_PAUSE_TIME;
	}
	
	/// <summary>
	/// Horizontal and vertical walls are tracked independently, so a corner can set two flags at
	/// once; each clears on exit.
	/// </summary>
	void OnTriggerStay2D(Collider2D col) {
		if (col.gameObject.name == "LeftBoundry") {
			inLeftWall = true;
		}
		else if (col.gameObject.name == "RightBoundry") {
			inRightWall = true;
		}
		if (col.gameObject.name == "TopBoundry") {
			inTopWall = true;
		}
		else if (col.gameObject.name == "BottomBoundry") {
			inBottomWall = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D col) {
		if (col.gameObject.name == "LeftBoundry") {
			inLeftWall = false;
		}
		else if (col.gameObject.name == "RightBoundry") {
			inRightWall = false;
		}
		if (col.gameObject.name == "TopBoundry") {
			inTopWall = false;
		}
		else if (col.gameObject.name == "BottomBoundry") {
			inBottomWall = false;
		}
	}
}

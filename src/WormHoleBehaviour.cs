/*
 * Moves a wormhole back and forth past target coordinates and teleports enemies that touch it to
 * another randomly chosen wormhole, spraying debris at both ends. Update refreshes the list of
 * objects tagged Wormhole each frame and, when movingWarp is set, calls MoveWarp, which scales
 * movement by the TimeManager's slow-time flag. The trigger callbacks share state with other
 * wormholes through each enemy's ManageEnemyWarp.lastWarpPoint. Entry sets it to the destination
 * so that the destination does not send the enemy straight back, and leaving the destination
 * clears it.
 */
using UnityEngine;

public class WormHoleBehaviour : MonoBehaviour {

	//Debris prefab to instantiate when something passes through the wormhole
	public GameObject debris;

	//Reference to Audio Manager
	private GameObject audioManager;
	private GameObject gameManager;

	/// <summary>
	/// Top speed in units per second. When turning, moveSpeed ramps between this value and its
	/// negative at 1 unit per second each second.
	/// </summary>
	private const float MAX_MOVE_SPEED = 1.6f;
	private float moveSpeed = MAX_MOVE_SPEED;
	public float leftTarget = -12f;
	public float rightTarget = 12f;
	public float downTarget = -12f;
	public float upTarget = 12f;
	public bool movingWarp = false;
	public bool movingLeft = false;
	public bool movingRight = false;
	public bool movingUp = false;
	public bool movingDown = false;
	/// <summary>
	/// Multiplies every step and every speed change while time is slowed. A turn from -1.6 to 1.6
	/// takes 3.2 seconds at normal speed and 8 seconds when slowed.
	/// </summary>
	private float slowTimeScale = 0.4f; //Controls speed of the wormhole when time is slowed

	// Use this for initialization
	void Start () {
		audioManager = GameObject.FindGameObjectWithTag ("AudioManager");
		gameManager = GameObject.FindGameObjectWithTag ("GameManager");

		// The MoveWarp branches need a negative speed while moving left or down and a positive one
		// while moving right or up, so the sign set here has to match the chosen flag.
		if(movingLeft ||  movingDown){
			moveSpeed *= -1; //make it negative
		}else if(movingRight || movingUp){
			moveSpeed *= 1;  //make sure it's positive
		}
	} 

	private int currentLevel;
	private GameObject[] warpPoints;
	private int nextWarp = 0;
	private int warpedToPOS = 0;

	// Update is called once per frame
	void Update () {
		// Searched every frame, so wormholes created or destroyed during a level are counted the
		// next time an enemy enters.
		warpPoints = GameObject.FindGameObjectsWithTag ("Wormhole");

		if(movingWarp){
			MoveWarp ();
		}
	}

	void MoveWarp(){
		Vector2 newPosition = transform.position;

		// The slowed and normal branches are the same except that Time.deltaTime is scaled by
		// slowTimeScale, so a change to one must be copied to the other.
		if(gameManager.GetComponent<TimeManager>().slowedDown){
			// Moves left at full negative speed until x passes leftTarget. After that, the second
			// branch keeps moving while raising speed by 1 per second, so the wormhole glides
			// about 1.28 units past the target (1.6 squared over 2) before it turns. It then
			// speeds up rightward until the third branch sets exact top speed and hands over to
			// movingRight.
			if(movingLeft && transform.position.x >= leftTarget && moveSpeed < 0){
				newPosition.x += moveSpeed * (Time.deltaTime * slowTimeScale);
			}else if(movingLeft && moveSpeed < MAX_MOVE_SPEED){
				moveSpeed += 1f * (Time.deltaTime * slowTimeScale);
				newPosition.x += moveSpeed * (Time.deltaTime * slowTimeScale);
			}else if(movingLeft && moveSpeed >= MAX_MOVE_SPEED){
				moveSpeed = MAX_MOVE_SPEED;
				movingLeft = false;
				movingRight = true;
			}

			// Checked in the same frame after the left block may hand over, so the frame of the
			// switch still moves the wormhole rightward while x is within rightTarget. The right
			// and up blocks mirror left and down with the signs flipped.
			if(movingRight && transform.position.x <= rightTarget && moveSpeed > 0){
				newPosition.x += moveSpeed * (Time.deltaTime * slowTimeScale);
			}else if(movingRight && moveSpeed > -MAX_MOVE_SPEED){
				moveSpeed -= 1f * (Time.deltaTime * slowTimeScale);
				newPosition.x += moveSpeed * (Time.deltaTime * slowTimeScale);
			}else if(movingRight && moveSpeed <= -MAX_MOVE_SPEED){
				moveSpeed = -MAX_MOVE_SPEED;
				movingRight = false;
				movingLeft = true;
			}

			// One moveSpeed serves both axes, so when horizontal and vertical flags are both set,
			// the horizontal and vertical blocks change the same value.
			if(movingDown && transform.position.y >= downTarget && moveSpeed < 0){
				newPosition.y += moveSpeed * (Time.deltaTime * slowTimeScale);
			}else if(movingDown && moveSpeed < MAX_MOVE_SPEED){
				moveSpeed += 1f * (Time.deltaTime * slowTimeScale);
				newPosition.y += moveSpeed * (Time.deltaTime * slowTimeScale);
			}else if(movingDown && moveSpeed >= MAX_MOVE_SPEED){
				moveSpeed = MAX_MOVE_SPEED;
				movingDown = false;
				movingUp = true;
			}

			if(movingUp && transform.position.y <= upTarget && moveSpeed > 0){
				newPosition.y += moveSpeed * (Time.deltaTime * slowTimeScale);
			}else if(movingUp && moveSpeed > -MAX_MOVE_SPEED){
				moveSpeed -= 1f * (Time.deltaTime * slowTimeScale);
				newPosition.y += moveSpeed * (Time.deltaTime * slowTimeScale);
			}else if(movingUp && moveSpeed <= -MAX_MOVE_SPEED){
				moveSpeed = -MAX_MOVE_SPEED;
				movingDown = true;
				movingUp = false;
			}
		}else{
			if(movingLeft && transform.position.x >= leftTarget && moveSpeed < 0){
				newPosition.x += moveSpeed * Time.deltaTime;
			}else if(movingLeft && moveSpeed < MAX_MOVE_SPEED){
				moveSpeed += 1f * Time.deltaTime;
				newPosition.x += moveSpeed * Time.deltaTime;
			}else if(movingLeft && moveSpeed >= MAX_MOVE_SPEED){
				moveSpeed = MAX_MOVE_SPEED;
				movingLeft = false;
				movingRight = true;
			}

			if(movingRight && transform.position.x <= rightTarget && moveSpeed > 0){
				newPosition.x += moveSpeed * Time.deltaTime;
			}else if(movingRight && moveSpeed > -MAX_MOVE_SPEED){
				moveSpeed -= 1f * Time.deltaTime;
				newPosition.x += moveSpeed * Time.deltaTime;
			}else if(movingRight && moveSpeed <= -MAX_MOVE_SPEED){
				moveSpeed = -MAX_MOVE_SPEED;
				movingRight = false;
				movingLeft = true;
			}

			if(movingDown && transform.position.y >= downTarget && moveSpeed < 0){
				newPosition.y += moveSpeed * Time.deltaTime;
			}else if(movingDown && moveSpeed < MAX_MOVE_SPEED){
				moveSpeed += 1f * Time.deltaTime;
				newPosition.y += moveSpeed * Time.deltaTime;
			}else if(movingDown && moveSpeed >= MAX_MOVE_SPEED){
				moveSpeed = MAX_MOVE_SPEED;
				movingDown = false;
				movingUp = true;
			}

			if(movingUp && transform.position.y <= upTarget && moveSpeed > 0){
				newPosition.y += moveSpeed * Time.deltaTime;
			}else if(movingUp && moveSpeed > -MAX_MOVE_SPEED){
				moveSpeed -= 1f * Time.deltaTime;
				newPosition.y += moveSpeed * Time.deltaTime;
			}else if(movingUp && moveSpeed <= -MAX_MOVE_SPEED){
				moveSpeed = -MAX_MOVE_SPEED;
				movingDown = true;
				movingUp = false;
			}
		}

		// Position is read from transform above and written only here, so every target check in
		// the frame sees the position from the start of the frame.
		transform.position = newPosition;
	}

	/// <summary>
	/// Every Enemy-tagged object other than the two excluded clones must carry ManageEnemyWarp. The
	/// lastWarpPoint test stops an enemy that just arrived here from being sent on, and Length &gt;
	/// 1 ensures that another wormhole exists.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collision){
		//If the collider we're colliding with is an enemy that didn't just arrive through this wormhole,
		//and there is another wormhole to send it to
		if (collision.gameObject.tag == "Enemy"  &&
			collision.gameObject.name != "WarpSpawn(Clone)" &&
			collision.gameObject.name != "SpawnTestObject(Clone)" &&
			gameObject != collision.gameObject.GetComponent<ManageEnemyWarp> ().lastWarpPoint &&
			warpPoints.Length > 1) {
			ShootParticles (transform.position);
			Vector2 enemyWarpPos = collision.gameObject.transform.position;

			//Find a wormhole that's NOT this wormhole
			do{
				nextWarp = Random.Range (0, warpPoints.Length);
			}while(warpPoints[nextWarp] == gameObject);
			enemyWarpPos = warpPoints [nextWarp].transform.position;
			// Marks the destination so that its own OnTriggerEnter2D ignores the enemy that
			// appears inside it.
			collision.gameObject.GetComponent<ManageEnemyWarp> ().lastWarpPoint = warpPoints [nextWarp];

			collision.gameObject.transform.position = enemyWarpPos;
			// Only raises a flag on the audio manager's PlayWormholeSound component; no sound is
			// started in this method.
			audioManager.GetComponent<PlayWormholeSound> ().playSound = true; //Tell the Audio Manager to play this sound
			ShootParticles (enemyWarpPos);
		}
	}

	/// <summary>
	/// Clearing lastWarpPoint only when it points at this wormhole means that, once the enemy has
	/// left, any wormhole, this one included, can warp it again.
	/// </summary>
	void OnTriggerExit2D(Collider2D collision){
		//If the enemy leaving is the one that arrived through this wormhole
		if (collision.gameObject.tag == "Enemy"  &&
			collision.gameObject.name != "WarpSpawn(Clone)" &&
			collision.gameObject.name != "SpawnTestObject(Clone)" &&
			gameObject == collision.gameObject.GetComponent<ManageEnemyWarp> ().lastWarpPoint) {
			collision.gameObject.GetComponent<ManageEnemyWarp> ().lastWarpPoint = null;
		}
	}

	void ShootParticles(Vector2 position){
		// Spawns eight debris objects. Four get straight pushes of 0.01 and four get diagonal
		// pushes of 0.0125 per axis, about 0.0177 in total, so the diagonal pieces are pushed
		// harder. The debris prefab needs a Rigidbody2D.
		for(int i = 0; i < 8; i++){
			GameObject newParticle = Instantiate (debris, position, Quaternion.identity);

			//Shoot particles in the 4 compass directions, and 4 inbetweeny ones
			if (i == 0) {
				newParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.01f, 0)); //e
			}else if(i == 1) {
				newParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 0.01f)); //n
			}else if(i == 2) {
				newParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -0.01f)); //s
			}else if(i == 3) {
				newParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2( -0.01f, 0)); //w
			}else if(i == 4) {
				newParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2( -0.0125f, 0.0125f)); //nw
			}else if(i == 5) {
				newParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0125f, -0.0125f)); //se
			}else if(i == 6){
				newParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0125f, 0.0125f)); //ne
			}else if(i == 7) {
				newParticle.GetComponent<Rigidbody2D>().AddForce(new Vector2( -0.0125f, -0.0125f)); //sw
			}
		}
	}

	//Shoots debris particles, then destroys itself.
	void selfExplode(){
		// Particles are spawned from the current position before Destroy, which Unity carries out
		// at the end of the frame.
		ShootParticles (transform.position);
		Destroy(gameObject);
	}
}

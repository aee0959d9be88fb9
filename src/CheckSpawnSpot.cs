/*
 * Places the spawn marker at a random point inside ±12.8 by ±5.8, keeping it out of an area whose
 * shape depends on the SpawnEnemy level number on the GameManager object. It then redraws until a
 * 1×1 box there touches nothing on the SpawnObject, Bumper or Player layers except its own
 * collider. Start runs the search once, and Update runs it again every frame, so the marker moves
 * each frame. spawnIsClear only turns true after the first frame's search.
 */
using UnityEngine;

public class CheckSpawnSpot : MonoBehaviour {
	
	private GameObject gameManager;
	public bool spawnIsClear;
	private bool overLappingOtherSpawn = false;
	/// <summary>
	/// Counts the draws made within one CheckForOverlap call and is reset at the start of each
	/// call.
	/// </summary>
	private int attemptNumber = 0;
	private const int MAX_ATTEMPTS = 100;
	
	private const float X_LIMIT = 12.8f;
	private const float Y_LIMIT = 5.8f;
    public float xPos;
    public float yPos;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		CheckForOverlap();
	}
	
	// Update is called once per frame
	void Update () {
		// Because the full search repeats here, the spot is redrawn every frame rather than found
		// once.
		CheckForOverlap();
		spawnIsClear = true;
	}

	void CheckForOverlap() {
		attemptNumber = 0;
		do {
			overLappingOtherSpawn = false;
			// Levels up to 4, 15–19, 30–34 and 45–50 reject only the open square -1<x<1, -1<y<1:
			// for example (0.5, 0.3) is redrawn, while (0.5, -1.2) breaks out at once. A level in
			// none of the three groups, such as 51, draws nothing and reuses the previous xPos and
			// yPos.
			if (gameManager.GetComponent<SpawnEnemy>().levelNumber <= 4 || (gameManager.GetComponent<SpawnEnemy>().levelNumber >= 15 && gameManager.GetComponent<SpawnEnemy>().levelNumber <= 19) || (gameManager.GetComponent<SpawnEnemy>().levelNumber >= 30 && gameManager.GetComponent<SpawnEnemy>().levelNumber <= 34) || (gameManager.GetComponent<SpawnEnemy>().levelNumber >= 45 && gameManager.GetComponent<SpawnEnemy>().levelNumber <= 50)) {
				do {
					xPos = Random.Range(-X_LIMIT, X_LIMIT);
                    yPos = Random.Range(-Y_LIMIT, Y_LIMIT);
					if (xPos <= -1f || xPos >= 1f || yPos <= -1f) {
						break;
					}
				} while (yPos < 1f);
			}
			else if ((gameManager.GetComponent<SpawnEnemy>().levelNumber >= 5 && gameManager.GetComponent<SpawnEnemy>().levelNumber <= 9) || (gameManager.GetComponent<SpawnEnemy>().levelNumber >= 20 && gameManager.GetComponent<SpawnEnemy>().levelNumber <= 24) || (gameManager.GetComponent<SpawnEnemy>().levelNumber >= 35 && gameManager.GetComponent<SpawnEnemy>().levelNumber <= 39)) {
				// The same rejection is applied with a half-width of 4.25 instead of 1.
				do {
					xPos = Random.Range(-X_LIMIT, X_LIMIT);
                    yPos = Random.Range(-Y_LIMIT, Y_LIMIT);
					if (xPos <= -4.25f || xPos >= 4.25f || yPos <= -4.25f) {
						break;
					}
				} while (yPos < 4.25f);
			}
			else if ((gameManager.GetComponent<SpawnEnemy>().levelNumber >= 10 && gameManager.GetComponent<SpawnEnemy>().levelNumber <= 14) || (gameManager.GetComponent<SpawnEnemy>().levelNumber >= 25 && gameManager.GetComponent<SpawnEnemy>().levelNumber <= 29) || (gameManager.GetComponent<SpawnEnemy>().levelNumber >= 40 && gameManager.GetComponent<SpawnEnemy>().levelNumber <= 44)) {
				do { //makes x and y positions outside of walls and not within spawn radius
					// Besides the centre square, four rectangles left, right, below and above the
					// centre are rejected: for example (-8, 0) falls in the left one and is
					// redrawn.
					xPos = Random.Range(-X_LIMIT, X_LIMIT);
                    yPos = Random.Range(-Y_LIMIT, Y_LIMIT);
				} while ((xPos > -1f && xPos < 1f && yPos > -1f && yPos < 1f) || (xPos > -11.25f && xPos < -6.3f && yPos > -2.4f && yPos < 2.4f) || (xPos < 11.25f && xPos > 6.3f && yPos > -2.4f && yPos < 2.4f) || (xPos < 2.4f && xPos > -2.4f && yPos > -6.6f && yPos < -1.9f) || (xPos < 2.4f && xPos > -2.4f && yPos > 1.9f && yPos < 6.6f));
			}
			Vector2 pos = transform.position;
			pos.x = xPos;
			pos.y = yPos;
			transform.position = pos;

			// The query also returns this object's own collider, which is why the loop below has
			// to skip it.
			var overlaps = Physics2D.OverlapBoxAll(transform.position, new Vector2(1,1), 0f, LayerMask.GetMask("SpawnObject", "Bumper", "Player"));

			foreach (Collider2D c in overlaps)
			{
				// Any other collider in the box, even one, forces another draw.
				if (c != gameObject.GetComponent<Collider2D>()) {
					overLappingOtherSpawn = true;
				}
			}
			attemptNumber += 1;
			// After 100 draws in one call the last spot is kept even if it overlaps, so the loop
			// always ends.
			if (attemptNumber >= MAX_ATTEMPTS) {
				overLappingOtherSpawn = false;
			}
		} while (overLappingOtherSpawn == true);
	}
}

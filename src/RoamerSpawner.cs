/*
 * Periodically sends a randomly sized group of roamer enemies in from one of four edges of the
 * play area. Update counts a timer down by frame time and, when it runs out, picks an edge at
 * random, hands it to moveInEnemy, then draws a new wait. moveInEnemy picks a group of one to
 * four, creates a leader at a random point along that edge and places any followers at fixed
 * offsets from it. Each new object gets the same direction string written to both its
 * MoveEnemyIntoArena and EnemyRoamer components. The whole cycle is skipped while levelNumber on
 * this object's SpawnEnemy component equals 51.
 */
using UnityEngine;

public class RoamerSpawner : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned for every roamer in every group. It must carry both MoveEnemyIntoArena and
    /// EnemyRoamer components, because moveInEnemy writes to both on each clone without a null
    /// check.
    /// </summary>
    public GameObject roamer;
    /// <summary>
    /// Leader of the most recent group. It is assigned first in every size case of moveInEnemy, and
    /// each follower of that group takes its position from this transform. It keeps pointing at
    /// that leader until the next group spawns.
    /// </summary>
    GameObject lastSpawnedRoamer;
    /// <summary>
    /// Overwritten by each follower in turn, so after a call it holds the last follower created. A
    /// single-roamer group leaves it at whatever the previous group put there.
    /// </summary>
    GameObject nextSpawnedRoamer;

    /// <summary>
    /// The first group waits the full HIGH_TIMER; every later wait is drawn fresh from the
    /// LOW_TIMER to HIGH_TIMER range.
    /// </summary>
    float timer = HIGH_TIMER;

    /// <summary>
    /// Distance on both axes from the leader to each side member of a three- or four-roamer group,
    /// and the gap between the two roamers of a pair.
    /// </summary>
    float smallGroupSpawnOffset = 1.25f;
    /// <summary>
    /// Depth of the fourth roamer straight behind the leader. At twice smallGroupSpawnOffset it
    /// sits one arrow-depth behind the side members, so the four form a diamond.
    /// </summary>
    float largeGroupSpawnOffset = 2.5f;

    /// <summary>
    /// Every roamer is created at this z, whatever edge it comes from.
    /// </summary>
    const float Z_VALUE = -1;
    /// <summary>
    /// The leader's y for groups from the left or right edge is drawn from -MAX_Y to MAX_Y.
    /// Followers are offset from it without clamping, so one can land as far out as ±7.25.
    /// </summary>
    const float MAX_Y = 6;
    /// <summary>
    /// Plays the same role as MAX_Y for the leader's x on the top and bottom edges. Offsets of 1.25
    /// can put a follower as far out as ±14.75.
    /// </summary>
    const float MAX_X = 13.5f;
	/// <summary>
	/// Each START value is both the key that moveInEnemy compares against and the fixed coordinate
	/// of the leader: x for LEFT_START and RIGHT_START, y for TOP_START and BOTTOM_START. The four
	/// values must stay distinct, because moveInEnemy tests them with == in order and the first
	/// match wins.
	/// </summary>
	const float LEFT_START = -21;
	const float RIGHT_START = 21;
	/// <summary>
	/// Groups starting here sit at y = -12 and are given direction "up". Groups from BOTTOM_START
	/// sit at y = 12 and get "down".
	/// </summary>
	const float TOP_START = -12;
	const float BOTTOM_START = 12;
	/// <summary>
	/// Bounds in seconds for the wait between groups after the first. Float Random.Range can return
	/// either end.
	/// </summary>
	const float LOW_TIMER = 5;
	const float HIGH_TIMER = 15;

    void Start()
    {
		
    }

    void Update()
    {
        // At level 51 the timer holds its value and resumes from there once the level changes. A
        // SpawnEnemy component must be on the same GameObject, because it is fetched every frame
        // and dereferenced directly.
        if (GetComponent<SpawnEnemy>().levelNumber != 51)
        {
            // The decrement and the expiry test run in the same frame, so the group spawns on the
            // frame the timer crosses zero rather than one frame later.
            if (timer > 0.0f)
            {
                timer -= Time.deltaTime;
            }
            if (timer <= 0.0f)
            {
                // Integer Random.Range excludes its upper bound, so this yields 1 to 4 with equal
                // chance, one value per edge.
                int randomStartingDirection = UnityEngine.Random.Range(1, 5);
                if (randomStartingDirection == 1)
                {
                    moveInEnemy(roamer, LEFT_START);
                }
                else if (randomStartingDirection == 2)
                {
                    moveInEnemy(roamer, RIGHT_START);
                }
                else if (randomStartingDirection == 3)
                {
                    moveInEnemy(roamer, TOP_START);
                }
                else if (randomStartingDirection == 4)
                {
                    moveInEnemy(roamer, BOTTOM_START);
                }
                // The fresh wait replaces the timer outright rather than being added to the
                // negative leftover. For example, a draw of 7.3 means the next group appears about
                // 7.3 seconds later.
                timer = UnityEngine.Random.Range(LOW_TIMER, HIGH_TIMER);
            }
        }
    }

    /// <summary>
    /// Creates one group of one to four roamers coming in from the edge given by startingDirection,
    /// which must equal one of the four START constants; any other value spawns nothing. The leader
    /// is created first, and each follower's position is computed from the leader's transform, so
    /// the leader's assignment must stay ahead of the followers. The group size is drawn here,
    /// independently of the edge chosen in Update.
    /// </summary>
    void moveInEnemy(GameObject enemyToLoad, float startingDirection)
    {
        // Integer range again, so 1 to 4 roamers. Each of the four edge branches below handles
        // exactly those four sizes.
        int numberOfEnemies = UnityEngine.Random.Range(1, 5);
        // Exact float comparison holds here because the caller passes the very constants being
        // compared.
        if (startingDirection == LEFT_START)
        {
            // A single roamer at x = -21 and a random y between -6 and 6, heading right.
            if (numberOfEnemies == 1)
            {
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        UnityEngine.Random.Range(
                            -MAX_Y,
                            MAX_Y
                            ),
                        Z_VALUE
                        ),
                    Quaternion.identity
              );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
            }
            else if (numberOfEnemies == 2)
            {
                // The pair stands in a column: the second roamer shares the leader's x and sits
                // 1.25 above it. For example, a leader at (-21, 2) gets a partner at (-21, 3.25).
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        UnityEngine.Random.Range(-MAX_Y, MAX_Y),
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        (lastSpawnedRoamer.transform.position.y + smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
            }
            else if (numberOfEnemies == 3)
            {
                // Arrow of three: the leader is at the tip, and the two others sit 1.25 further
                // left and 1.25 above and below it. For a leader at (-21, 0) they land at (-22.25,
                // 1.25) and (-22.25, -1.25), on the side away from the "right" heading.
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        UnityEngine.Random.Range(-MAX_Y, MAX_Y),
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y + smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
                // The third roamer reuses nextSpawnedRoamer, dropping this class's reference to
                // the second one. Its offsets come from lastSpawnedRoamer, not from the second
                // roamer.
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y - smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
            }
            else if (numberOfEnemies == 4)
            {
                // Four-roamer group: the same arrow as the three-roamer case plus a tail at x -
                // 2.5 on the leader's y. With a leader at (-21, 4) the others land at (-22.25,
                // 5.25), (-22.25, 2.75) and (-23.5, 4).
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        UnityEngine.Random.Range(-MAX_Y, MAX_Y),
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y + smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y - smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
                // The tail is the only member offset by largeGroupSpawnOffset. It stays on the
                // leader's y.
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - largeGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "right";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "right";
            }
        }
        else if (startingDirection == RIGHT_START)
        {
            // Mirrors the left edge: the leader is at x = 21 heading left, and every x offset
            // flips sign so followers sit to the right, away from the direction of travel.
            if (numberOfEnemies == 1)
            {
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        UnityEngine.Random.Range(-MAX_Y, MAX_Y),
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
            }
            else if (numberOfEnemies == 2)
            {
                // Here the partner goes 1.25 below the leader, where the left-edge pair puts it
                // above. For example, a leader at (21, -3) pairs with (21, -4.25).
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        UnityEngine.Random.Range(-MAX_Y, MAX_Y),
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        (lastSpawnedRoamer.transform.position.y - smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
            }
            else if (numberOfEnemies == 3)
            {
                // Arrow pointing left, with the side members at x + 1.25. A leader at (21, 1) has
                // them at (22.25, -0.25) and (22.25, 2.25).
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        UnityEngine.Random.Range(-MAX_Y, MAX_Y),
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x + smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y - smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x + smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y + smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
            }
            else if (numberOfEnemies == 4)
            {
                // Diamond with its tail at x + 2.5. For a leader at (21, -6) the tail sits at
                // (23.5, -6) and the lower side member at (22.25, -7.25), beyond -MAX_Y.
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        startingDirection,
                        UnityEngine.Random.Range(-MAX_Y, MAX_Y),
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x + smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y - smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x + smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y + smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x + largeGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "left";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "left";
            }
        }
        else if (startingDirection == TOP_START)
        {
            // The top and bottom edges swap the axes: startingDirection becomes the leader's y,
            // and x is drawn from -13.5 to 13.5. Here the group is placed at y = -12 and written
            // the direction "up".
            if (numberOfEnemies == 1)
            {
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        UnityEngine.Random.Range(-MAX_X, MAX_X),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
            }
            else if (numberOfEnemies == 2)
            {
                // The pair lies along the edge: the partner stays on y = -12 and sits 1.25 to the
                // left. For example, a leader at (3, -12) gets a partner at (1.75, -12).
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        UnityEngine.Random.Range(-MAX_X, MAX_X),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
            }
            else if (numberOfEnemies == 3)
            {
                // Arrow pointing up, with the side members at x ± 1.25 and y - 1.25. A leader at
                // (0, -12) has them at (1.25, -13.25) and (-1.25, -13.25), below it and away from
                // its heading.
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        UnityEngine.Random.Range(-MAX_X, MAX_X),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x + smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y - smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y - smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
            }
            else if (numberOfEnemies == 4)
            {
                // The arrow of three plus a tail 2.5 straight behind the leader, at y - 2.5 for a
                // group moving "up".
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        UnityEngine.Random.Range(-MAX_X, MAX_X),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
                // For a leader at (10, -12) the side members land at (11.25, -13.25) and (8.75,
                // -13.25), and the tail at (10, -14.5).
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x + smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y - smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y - smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x),
                        (lastSpawnedRoamer.transform.position.y - largeGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "up";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "up";
            }
        }
        else if (startingDirection == BOTTOM_START)
        {
            // Bottom edge: the leader is at y = 12 with a random x and direction "down", and every
            // y offset is positive, so followers sit above the leader.
            if (numberOfEnemies == 1)
            {
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        UnityEngine.Random.Range(-MAX_X, MAX_X),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
            }
            else if (numberOfEnemies == 2)
            {
                // The pair lies on y = 12 with the partner 1.25 to the left, the same layout as
                // the top-edge pair.
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        UnityEngine.Random.Range(-MAX_X, MAX_X),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
            }
            else if (numberOfEnemies == 3)
            {
                // Arrow pointing down. A leader at (-5, 12) gets side members at (-3.75, 13.25)
                // and (-6.25, 13.25).
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        UnityEngine.Random.Range(-MAX_X, MAX_X),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x + smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y + smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y + smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
            }
            else if (numberOfEnemies == 4)
            {
                // The arrow of three plus a tail 2.5 straight behind the leader, at y + 2.5 for a
                // group moving "down".
                lastSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        UnityEngine.Random.Range(-MAX_X, MAX_X),
                        startingDirection,
                        Z_VALUE
                        ),
                    Quaternion.identity
                );
                lastSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                lastSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
                // This case creates the left side member before the right one, the reverse of the
                // top-edge case. The final layout is the same, and nextSpawnedRoamer ends on the
                // tail either way.
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x - smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y + smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x + smallGroupSpawnOffset),
                        (lastSpawnedRoamer.transform.position.y + smallGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
                // The tail sits at y + 2.5. For example, a leader at (13.5, 12) gives a tail at
                // (13.5, 14.5) and a right side member at (14.75, 13.25).
                nextSpawnedRoamer = Instantiate(
                    enemyToLoad,
                    new Vector3(
                        (lastSpawnedRoamer.transform.position.x),
                        (lastSpawnedRoamer.transform.position.y + largeGroupSpawnOffset),
                        Z_VALUE
                        ),
                    Quaternion.identity
                    );
                nextSpawnedRoamer.GetComponent<MoveEnemyIntoArena>().movementDirection = "down";
                nextSpawnedRoamer.GetComponent<EnemyRoamer>().movementDirection = "down";
            }
        }
    }
}

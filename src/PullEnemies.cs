/*
 * Turns a wave's contact into a pull on the enemies it touches. When a 2D trigger contact begins,
 * OnTriggerEnter2D filters the collider by name, tag, the wave number last stored on the enemy and
 * its wall-collision flag. It then stamps this wave's number onto the enemy and writes an x and y
 * speed plus a moving flag into the enemy's PostWaveMovement, chosen from whichever MoveWave
 * direction flag on the wave is set. Cluster-spawned enemies are handed to HitClusterSpawn and
 * roamers to HitRoamer, which repeat the same direction table with their own entry rules.
 */
using UnityEngine;

public class PullEnemies : MonoBehaviour
{
    /// <summary>
    /// Holds pullSpeed times diagOffset and is read only by OnTriggerEnter2D; with the defaults it
    /// is -2 * 0.7071 = -1.4142. HitRoamer and HitClusterSpawn compute the product again on each
    /// call, so a change to pullSpeed after Start reaches those two but not this value.
    /// </summary>
    private float diagSpeed;
    [SerializeField]
    private float pullSpeed = -2.00f;
    [SerializeField]
    private float diagOffset = 0.7071f;

    void Start()
    {
        // Computed once here; a contact handled before Start has run would see the field's default
        // of 0 for every diagonal.
        diagSpeed = pullSpeed * diagOffset;
    }

    void Update()
    {

    }

    //This is where my pulling AI function is as far as pulling enemies
    void OnTriggerEnter2D(Collider2D col)
    {
        //This portion checks to make sure the object hitting the wave is an enemy that hasn't already been hit by the wave and that doesn't have a wall collision causing it to
        //not be able to move after triggering the wave.
        if (col.gameObject.name != "WarpSpawn(Clone)" && col.gameObject.name != "EnemyRoamer(Clone)" && col.gameObject.tag == "Enemy" && col.gameObject.GetComponent<NumberOfLastWave>().lastWaveToHit != gameObject.GetComponent<AssignWaveNumber>().waveNumber
            && col.gameObject.GetComponent<WallCollisionCheck>().wallCollision == false)
        {
            // Stamped before the playfield and direction checks, so an enemy this wave reaches
            // while still outside the playfield, or while no direction flag is set, still counts
            // as hit and the same wave will not move it on a later contact. The condition above
            // fetches NumberOfLastWave and WallCollisionCheck only after the name and tag tests
            // pass, so every Enemy-tagged object with any other name must carry both components.
            col.gameObject.GetComponent<NumberOfLastWave>().lastWaveToHit = gameObject.GetComponent<AssignWaveNumber>().waveNumber;
            // Enemies without a LockEnemyInPlayfield component are pulled at once; those with one
            // are pulled only after enteredPlayfield has become true.
            if (col.gameObject.GetComponent<LockEnemyInPlayfield>() == null || col.gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true)
            {
                //If this is the enemy that can come with a cluster break it off from the cluster and pull it
                if (col.gameObject.name == "EnemyClusterSpawn(Clone)")
                {
                    // The cluster spawn goes through its own firstWaveNumber test in
                    // HitClusterSpawn; this wave's number has already been stamped on it above.
                    HitClusterSpawn(col);
                }
                //This is a large collection of checks to determine which way the player traveled when casting the wave so that the hit enemy will go the same direction the player traveled
                //As you can see, a pull the enemy moves in the direction the pull wave is
                else
                {
                    // The eight MoveWave flags are tested in a fixed order and only the first true
                    // one applies; if none is true the enemy's PostWaveMovement is left unchanged.
                    if (gameObject.GetComponent<MoveWave>().up == true)
                    {
                        col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
                        // With the default pullSpeed of -2 an up wave sets ySpeed to -2, the
                        // opposite sign to the down case below.
                        col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pullSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                    }
                    else if (gameObject.GetComponent<MoveWave>().upRight == true)
                    {
                        // Diagonals use the value computed in Start, so with the defaults up-right
                        // gives (-1.4142, -1.4142).
                        col.gameObject.GetComponent<PostWaveMovement>().xSpeed = diagSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().ySpeed = diagSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                    }
                    else if (gameObject.GetComponent<MoveWave>().right == true)
                    {
                        col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pullSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
                        col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                    }
                    else if (gameObject.GetComponent<MoveWave>().downRight == true)
                    {
                        col.gameObject.GetComponent<PostWaveMovement>().xSpeed = diagSpeed;
                        // Only the y component is negated, so with the defaults down-right gives
                        // (-1.4142, 1.4142).
                        col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -diagSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                    }
                    else if (gameObject.GetComponent<MoveWave>().down == true)
                    {
                        col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
                        // Negating pullSpeed gives a ySpeed of +2 with the default.
                        col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pullSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                    }
                    else if (gameObject.GetComponent<MoveWave>().downLeft == true)
                    {
                        col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -diagSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -diagSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                    }
                    else if (gameObject.GetComponent<MoveWave>().left == true)
                    {
                        // Left mirrors right: xSpeed is +2 here against -2 for right.
                        col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pullSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
                        col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                    }
                    else if (gameObject.GetComponent<MoveWave>().upLeft == true)
                    {
                        col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -diagSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().ySpeed = diagSpeed;
                        col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                    }
                }
            }
        }
        //This deals with what happens when a wave hits the enemy that pulses back ahead of the wave   
        else if (col.gameObject.name == "EnemyRoamer(Clone)")
        {
            // The first test always fails for a roamer because of its name check, so roamers skip
            // the tag, wave-number and wall-collision checks and are never stamped: each new
            // contact with any wave pulls them again.
            HitRoamer(col);
        }
    }

    /// <summary>
    /// Same direction table as OnTriggerEnter2D, but the diagonal components are computed from
    /// pullSpeed and diagOffset at the moment of the hit. The enemy must have a PostWaveMovement
    /// component, and when no flag is set nothing changes.
    /// </summary>
    void HitRoamer(Collider2D col)
    {
        if (gameObject.GetComponent<MoveWave>().up == true)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pullSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (gameObject.GetComponent<MoveWave>().upRight == true)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pullSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pullSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (gameObject.GetComponent<MoveWave>().right == true)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pullSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (gameObject.GetComponent<MoveWave>().downRight == true)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pullSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pullSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (gameObject.GetComponent<MoveWave>().down == true)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pullSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (gameObject.GetComponent<MoveWave>().downLeft == true)
        {
            // With the defaults down-left gives (1.4142, 1.4142), the exact negation of up-right.
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pullSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pullSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (gameObject.GetComponent<MoveWave>().left == true)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pullSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (gameObject.GetComponent<MoveWave>().upLeft == true)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pullSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pullSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
    }

    /// <summary>
    /// Pulls a cluster-spawned enemy only when this wave's number differs from the firstWaveNumber
    /// recorded on its EnemyClusterSpawn; a wave carrying that number leaves it untouched apart
    /// from the stamp already made by the caller.
    /// </summary>
    void HitClusterSpawn(Collider2D col)
    {
        if (GetComponent<AssignWaveNumber>().waveNumber != col.gameObject.GetComponent<EnemyClusterSpawn>().firstWaveNumber)
        {
            // Set before the direction is chosen, so the enemy is marked as struck even when no
            // MoveWave flag is true.
            col.gameObject.GetComponent<EnemyClusterSpawn>().hitByWave = true;
            Vector2 vel = col.gameObject.GetComponent<Rigidbody2D>().velocity;

            if (gameObject.GetComponent<MoveWave>().up == true)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pullSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (gameObject.GetComponent<MoveWave>().upRight == true)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pullSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pullSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (gameObject.GetComponent<MoveWave>().right == true)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pullSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (gameObject.GetComponent<MoveWave>().downRight == true)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pullSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pullSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (gameObject.GetComponent<MoveWave>().down == true)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pullSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (gameObject.GetComponent<MoveWave>().downLeft == true)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pullSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pullSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (gameObject.GetComponent<MoveWave>().left == true)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pullSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (gameObject.GetComponent<MoveWave>().upLeft == true)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pullSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pullSpeed * diagOffset;
                // The last case, up-left, gives (1.4142, -1.4142) with the defaults, the negation
                // of down-right.
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
        }
    }
}

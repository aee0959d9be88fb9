/*
 * Pushes enemies that a moving wave touches: when a 2D trigger contact begins, the wave's MoveWave
 * direction flags pick a velocity, which is written into the enemy's PostWaveMovement along with
 * postWaveMoving = true. Ordinary tagged enemies are filtered first (warping, wall contact,
 * already hit by this wave number, not yet in the playfield). The wave number is stored on the
 * enemy so a repeat contact from the same wave is ignored. Cluster spawns get an extra wave-number
 * check in HitClusterSpawn, and roamers skip every filter in HitRoamer.
 */
using UnityEngine;

public class PushEnemies : MonoBehaviour
{
    /// <summary>
    /// Speed written as xSpeed or ySpeed for straight pushes; the axis not being pushed is set to
    /// 0.
    /// </summary>
    private float pushSpeed = 2.75f;
    /// <summary>
    /// Per-axis factor for diagonal pushes, chosen so that both axes together give about the same
    /// overall speed as a straight push.
    /// </summary>
    private float diagOffset = 0.7071f;
    /// <summary>
    /// Cached per-axis diagonal speed, read only in OnTriggerEnter2D; it stays 0 until Start runs,
    /// while the two helper methods compute the same product inline.
    /// </summary>
    private float diagSpeed;

    void Start()
    {
        // With the defaults, 2.75 × 0.7071 ≈ 1.9445 per axis, and √(1.9445² + 1.9445²) ≈ 2.75,
        // matching the straight-push speed.
        diagSpeed = pushSpeed * diagOffset;
    }

    void Update()
    {

    }

    /// <summary>
    /// Three routes: tagged enemies other than warp spawns and roamers go through the filters
    /// below; roamers, whatever their tag, go to HitRoamer; everything else, including
    /// WarpSpawn(Clone), is ignored.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name != "WarpSpawn(Clone)" && col.gameObject.name != "EnemyRoamer(Clone)" && col.gameObject.tag == "Enemy")
        {
            // Skips enemies that are warping, touching a wall, or already hit by this wave number;
            // the enemy needs PostWaveMovement, NumberOfLastWave and WallCollisionCheck, otherwise
            // GetComponent returns null and reading the field throws.
            if (col.gameObject.GetComponent<PostWaveMovement>().warping || col.gameObject.GetComponent<NumberOfLastWave>().lastWaveToHit == gameObject.GetComponent<AssignWaveNumber>().waveNumber || col.gameObject.GetComponent<WallCollisionCheck>().wallCollision)
                return;

            // Stored before the playfield check and before a direction is chosen, so the number is
            // kept even when the enemy ends up not pushed, and later contacts with this same wave
            // are then skipped.
            col.gameObject.GetComponent<NumberOfLastWave>().lastWaveToHit = gameObject.GetComponent<AssignWaveNumber>().waveNumber;

            // A missing LockEnemyInPlayfield converts to false under Unity's object-to-bool rule,
            // so enemies without it are eligible; enemies that have it are pushed only once
            // enteredPlayfield is true.
            if (!col.gameObject.GetComponent<LockEnemyInPlayfield>() || col.gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield)
            {
                // Cluster spawns are matched by name and handled separately; the return skips the
                // direction chain below.
                if (col.gameObject.name == "EnemyClusterSpawn(Clone)")
                {
                    HitClusterSpawn(col);
                    return;
                }

                else if (gameObject.GetComponent<MoveWave>().up)
                {
                    // Flags are checked in the order up, upRight, right, downRight, down,
                    // downLeft, left, upLeft, and only the first true one applies; if none is
                    // true, the enemy's movement is left as it was.
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
                
                else if (gameObject.GetComponent<MoveWave>().upRight)
                {
                    // Diagonals put diagSpeed on both axes, e.g. up-right gives (1.9445, 1.9445)
                    // with the default values.
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }

                else if (gameObject.GetComponent<MoveWave>().right)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }

                else if (gameObject.GetComponent<MoveWave>().downRight)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = diagSpeed;
                    // Down and left are negative, so down-right with the defaults is (1.9445,
                    // −1.9445).
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }

                else if (gameObject.GetComponent<MoveWave>().down)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }

                else if (gameObject.GetComponent<MoveWave>().downLeft)
                {

                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }


                else if (gameObject.GetComponent<MoveWave>().left)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }

                else if (gameObject.GetComponent<MoveWave>().upLeft)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
            }
        }

        else if (col.gameObject.name == "EnemyRoamer(Clone)")
        {
            // Roamers skip the tag, warp, wall, playfield and last-wave checks, so every new
            // trigger contact with any wave pushes them again.
            HitRoamer(col);
        }


    }


    /// <summary>
    /// Uses the same flag order and direction-to-velocity mapping as OnTriggerEnter2D, but
    /// diagonals multiply pushSpeed by diagOffset inline instead of reading diagSpeed, so they do
    /// not depend on Start having run. lastWaveToHit is neither read nor written here.
    /// </summary>
    private void HitRoamer(Collider2D col)
    {
        if (gameObject.GetComponent<MoveWave>().up)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }

        else if (gameObject.GetComponent<MoveWave>().upRight)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }

        else if (gameObject.GetComponent<MoveWave>().right)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }

        else if (gameObject.GetComponent<MoveWave>().downRight)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }

        else if (gameObject.GetComponent<MoveWave>().down)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }

        else if (gameObject.GetComponent<MoveWave>().downLeft)
        {

            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }


        else if (gameObject.GetComponent<MoveWave>().left)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }

        else if (gameObject.GetComponent<MoveWave>().upLeft)
        {
            // Up-left with the default values is (−1.9445, 1.9445).
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed * diagOffset;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
    }

    /// <summary>
    /// Pushes a cluster spawn and marks it hitByWave unless this wave's number equals the spawn's
    /// firstWaveNumber. In that case nothing changes here, although the caller has already stored
    /// the wave number in lastWaveToHit, so this wave will not try again.
    /// </summary>
    private void HitClusterSpawn(Collider2D col)
    {
        if (gameObject.GetComponent<AssignWaveNumber>().waveNumber != col.gameObject.GetComponent<EnemyClusterSpawn>().firstWaveNumber)
        {
            // Set before the direction chain, so the spawn is marked as hit even when no direction
            // flag is true and it is not pushed.
            col.gameObject.GetComponent<EnemyClusterSpawn>().hitByWave = true;

            if (gameObject.GetComponent<MoveWave>().up)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }

            else if (gameObject.GetComponent<MoveWave>().upRight)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }

            else if (gameObject.GetComponent<MoveWave>().right)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }

            else if (gameObject.GetComponent<MoveWave>().downRight)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }

            else if (gameObject.GetComponent<MoveWave>().down)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0f;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }

            else if (gameObject.GetComponent<MoveWave>().downLeft)
            {

                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }

            else if (gameObject.GetComponent<MoveWave>().left)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0f;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }

            else if (gameObject.GetComponent<MoveWave>().upLeft)
            {
                // Last branch: with the defaults, the spawn moves at (−1.9445, 1.9445); if no flag
                // matched, its speeds and postWaveMoving keep their previous values.
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed * diagOffset;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
        }
    }
}

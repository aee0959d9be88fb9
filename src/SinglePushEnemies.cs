/*
 * Pushes enemies that a wave object touches. On a trigger hit, it reads the wave's single active
 * direction flag from MoveWave and writes a velocity into the enemy's PostWaveMovement, then fades
 * its own sprite and destroys itself. OnTriggerEnter2D sorts each contact into one of three paths:
 * ordinary enemies, which are pushed only once per wave number and only when not against a wall;
 * cluster spawns, sent to HitClusterSpawn; and roamers, sent to HitRoamer with no wave check. The
 * hasHit flag is what starts the fade in Update.
 */
using UnityEngine;

public class SinglePushEnemies : MonoBehaviour {

    //slowed down time = 0.4f
    private float slowTimeScale = 0.4f;
    /// <summary>
    /// Found by tag in Start and read every faded frame for its TimeManager, so a tagged object
    /// must exist before this component starts.
    /// </summary>
    private GameObject gameManager;
    private float pushSpeed = 4f;
    /// <summary>
    /// Roughly 1/√2, so each diagonal axis gets 4 × 0.7071 ≈ 2.83 and the combined push is still
    /// about 4, the same as a straight push.
    /// </summary>
    private float diagOffset = 0.7071f;
    /// <summary>
    /// Stays zero until Start runs, so it must not be read before then.
    /// </summary>
    private float diagSpeed;

    /// <summary>
    /// Holds a copy of the sprite colour taken in Start; the fade lowers this copy's alpha and
    /// writes it back to the renderer.
    /// </summary>
    private Color tempColor;
    /// <summary>
    /// Alpha units removed per second of game time: from alpha 1 the fade lasts 1/8 = 0.125 s at
    /// normal speed.
    /// </summary>
    private const float ALPHA_DECREMENT = 8f;
    /// <summary>
    /// Set once the wave has pushed something. It never resets, so the fade, once started, runs
    /// until the object is destroyed.
    /// </summary>
    private bool hasHit;




    // Use this for initialization
    void Start () {
        // FindGameObjectWithTag returns only one object; if several carry the tag, which one comes
        // back is not fixed.
        gameManager = GameObject.FindGameObjectWithTag ("GameManager");
        // 4 × 0.7071 = 2.8284, computed once because both fields are fixed after this point.
        diagSpeed = pushSpeed * diagOffset;
        tempColor = this.gameObject.GetComponent<SpriteRenderer> ().color;
    }
	
	// Update is called once per frame
	void Update () {
        // Nothing happens until a hit, so an unused wave stays fully visible here.
        if (hasHit)
        {
            // With slow motion on, the step is scaled again by 0.4, giving 8 × 0.4 = 3.2 alpha per
            // second, so a fade from 1 takes about 0.31 s instead of 0.125 s.
            if(gameManager.GetComponent<TimeManager>().slowedDown)
            {
                tempColor.a -= ALPHA_DECREMENT * (Time.deltaTime * slowTimeScale);
            }
            else
            {
                tempColor.a -= ALPHA_DECREMENT * (Time.deltaTime);
            }
            // Color is a struct, so changing tempColor alone has no visible effect until it is
            // assigned back to the renderer.
            this.gameObject.GetComponent<SpriteRenderer>().color = tempColor;
            // The check is strictly below zero, so the object survives the frame where alpha lands
            // exactly on 0 and is destroyed on the next frame.
            if (tempColor.a < 0f)
            {
                Destroy(this.gameObject);
            }
        }
	}

    /// <summary>
    /// Roamers are left out of the first condition by name, so every roamer contact falls through
    /// to the else branch.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // Because && stops at the first false term, the lastWaveToHit comparison runs only after
        // both wave-number components are known to exist. A match with the stored number means
        // this same wave already pushed that enemy, which blocks a second push while the two
        // overlap.
        if(col.gameObject.GetComponent<NumberOfLastWave>() != null && this.gameObject.GetComponent<AssignWaveNumber>() != null && col.gameObject.name  != "EnemyExploder(Clone)" && col.gameObject.tag != "Projectile" 
            && col.gameObject.name != "WarpSpawn(Clone)" && col.gameObject.name != "EnemyRoamer(Clone)" && col.gameObject.name != "EnemyWanderThenChase(Clone)" && col.gameObject.tag == "Enemy" && col.gameObject.GetComponent<NumberOfLastWave>().lastWaveToHit != this.gameObject.GetComponent<AssignWaveNumber>().waveNumber
            && col.gameObject.GetComponent<WallCollisionCheck>().wallCollision == false)
        {

            // The wave number is stored before the playfield check. An enemy touched before it has
            // entered the playfield therefore gets no push, and this wave will not push it later
            // either.
            col.gameObject.GetComponent<NumberOfLastWave>().lastWaveToHit = this.gameObject.GetComponent<AssignWaveNumber>().waveNumber;

            // An enemy with no LockEnemyInPlayfield is treated as already inside the playfield.
            if (col.gameObject.GetComponent<LockEnemyInPlayfield>() == null || col.gameObject.GetComponent<LockEnemyInPlayfield>().enteredPlayfield == true)
            { 
                // Set before the cluster-spawn branch, so the wave fades even if HitClusterSpawn
                // then declines to push.
                hasHit = true;

                if (col.gameObject.name == "EnemyClusterSpawn(Clone)")
                {
                    HitClusterSpawn(col);
                    // The return skips the direction handling below, because HitClusterSpawn
                    // applies its own push.
                    return;
                }


                // The cooldown flag is set only when the enemy has that component; the push below
                // does not depend on it.
                if(col.gameObject.GetComponent<ManagePushCoolDown>() != null)
                {
                    col.gameObject.GetComponent<ManagePushCoolDown>().justHit = true;
                }
                // Only the first true flag counts, checked in this order: up, upRight, right,
                // downRight, down, downLeft, left, upLeft. If none is set, no push is applied, but
                // hasHit is already true and the wave still fades.
                if (this.gameObject.GetComponent<MoveWave>().up)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
                else if (this.gameObject.GetComponent<MoveWave>().upRight)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
                else if (this.gameObject.GetComponent<MoveWave>().right)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
                else if (this.gameObject.GetComponent<MoveWave>().downRight)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
                else if (this.gameObject.GetComponent<MoveWave>().down)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
                else if (this.gameObject.GetComponent<MoveWave>().downLeft)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
                else if (this.gameObject.GetComponent<MoveWave>().left)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
                else if (this.gameObject.GetComponent<MoveWave>().upLeft)
                {
                    col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().ySpeed = diagSpeed;
                    col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
                }
            }
        }
        else if(col.gameObject.name == "EnemyRoamer(Clone)")
        {

            // Unlike ordinary enemies, roamers get no wave-number record, wall check or playfield
            // check, so every new trigger entry pushes them again.
            HitRoamer(col);
            hasHit = true;

        }
    }

    /// <summary>
    /// Gives the same direction-to-velocity mapping as OnTriggerEnter2D. The diagonals are written
    /// as pushSpeed × diagOffset, which equals diagSpeed, e.g. downLeft gives (−2.83, −2.83).
    /// </summary>
    void HitRoamer(Collider2D col)
    {

        if (col.gameObject.GetComponent<ManagePushCoolDown>() != null)
        {
            col.gameObject.GetComponent<ManagePushCoolDown>().justHit = true;
        }

        // With up set, the roamer is given (0, 4) and PostWaveMovement is switched on.
        if (this.gameObject.GetComponent<MoveWave>().up)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (this.gameObject.GetComponent<MoveWave>().upRight)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = (pushSpeed * diagOffset);
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = (pushSpeed * diagOffset);
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (this.gameObject.GetComponent<MoveWave>().right)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (this.gameObject.GetComponent<MoveWave>().downRight)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = (pushSpeed * diagOffset);
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = (-pushSpeed * diagOffset);
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (this.gameObject.GetComponent<MoveWave>().down)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (this.gameObject.GetComponent<MoveWave>().downLeft)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = (-pushSpeed * diagOffset);
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = (-pushSpeed * diagOffset);
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (this.gameObject.GetComponent<MoveWave>().left)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed;
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0;
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }
        else if (this.gameObject.GetComponent<MoveWave>().upLeft)
        {
            col.gameObject.GetComponent<PostWaveMovement>().xSpeed = (-pushSpeed * diagOffset);
            col.gameObject.GetComponent<PostWaveMovement>().ySpeed = (pushSpeed * diagOffset);
            col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
        }

    }

    /// <summary>
    /// Called only from OnTriggerEnter2D, after that method has already stored the wave number and
    /// set hasHit.
    /// </summary>
    void HitClusterSpawn(Collider2D col)
    {
        // The cooldown flag is set before the wave-number check, so a cluster spawn that is not
        // pushed still has it set.
        if (col.gameObject.GetComponent<ManagePushCoolDown>() != null)
        {
            col.gameObject.GetComponent<ManagePushCoolDown>().justHit = true;
        }

        //and check if both spawn firstWave numbers dont match each other
        if (this.GetComponent<AssignWaveNumber>().waveNumber != col.gameObject.GetComponent<EnemyClusterSpawn>().firstWaveNumber)
        {

            // This is set before the direction is chosen, so it is true even when no direction
            // flag on the wave is set.
            col.gameObject.GetComponent<EnemyClusterSpawn>().hitByWave = true;
            Vector2 tempVelocity = col.gameObject.GetComponent<Rigidbody2D>().velocity;

            // Uses the same first-true-flag order and the same speeds as the other two push paths.
            if (this.gameObject.GetComponent<MoveWave>().up)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = pushSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (this.gameObject.GetComponent<MoveWave>().upRight)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = (pushSpeed * diagOffset);
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = (pushSpeed * diagOffset);
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (this.gameObject.GetComponent<MoveWave>().right)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = pushSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (this.gameObject.GetComponent<MoveWave>().downRight)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = (pushSpeed * diagOffset);
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = (-pushSpeed * diagOffset);
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (this.gameObject.GetComponent<MoveWave>().down)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = 0;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = -pushSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (this.gameObject.GetComponent<MoveWave>().downLeft)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = (-pushSpeed * diagOffset);
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = (-pushSpeed * diagOffset);
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (this.gameObject.GetComponent<MoveWave>().left)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = -pushSpeed;
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = 0;
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
            else if (this.gameObject.GetComponent<MoveWave>().upLeft)
            {
                col.gameObject.GetComponent<PostWaveMovement>().xSpeed = (-pushSpeed * diagOffset);
                col.gameObject.GetComponent<PostWaveMovement>().ySpeed = (pushSpeed * diagOffset);
                col.gameObject.GetComponent<PostWaveMovement>().postWaveMoving = true;
            }
        }
    }
}

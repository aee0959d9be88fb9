using UnityEngine;

/// <summary>
/// A wave hit ends the straight entry movement, but only once the enemy is inside the playfield.
/// </summary>
public class NormalMovementAfterWaveHit : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Wave" && GetComponent<LockEnemyInPlayfield>().enteredPlayfield)
        {
            GetComponent<MoveEnemyIntoArena>().continueStraightMovement = false;
        }
    }

}

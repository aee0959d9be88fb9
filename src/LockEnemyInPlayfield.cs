using UnityEngine;

public class LockEnemyInPlayfield : MonoBehaviour
{
    //PUBLIC
    public bool enteredPlayfield;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Becomes true the first time the enemy leaves any boundary trigger and is never cleared.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        //if they hit the boundry trigger, they have been in the playfield (so they won't be going the wrong way for off screen spawning, and won't pass back into the playfield.
        if (col.gameObject.tag == "Boundry")
        {
            enteredPlayfield = true;
        }
    }
}

/*
 * Moves a spawned object to random spots until it no longer touches a bumper or a level mine. The
 * trigger callbacks set overlappingMine and Update reacts to it, so the object jumps once per
 * frame for as long as the overlap lasts.
 */
using UnityEngine;

public class CheckIfMineOverlapping : MonoBehaviour
{
    private float maxXPos = 12.8f;
    private float maxYPos = 5.8f;
    private float minPos = 1f;
    private bool overlappingMine = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (overlappingMine == true)
        {
            Vector2 pos = transform.position;
            // Each axis is drawn within its range and given a random sign, so |x| lies between 1
            // and 12.8 and |y| between 1 and 5.8, keeping a band around the origin clear.
            pos.x = Random.Range(minPos, maxXPos);
            float randomSign = Random.value < 0.5f ? -1f : 1f;
            pos.x *= randomSign;
            pos.y = Random.Range(minPos, maxYPos);
            randomSign = Random.value < 0.5f ? -1f : 1f;
            pos.y *= randomSign;
            transform.position = pos;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bumper" || collision.gameObject.tag == "LevelMine")
        {
            overlappingMine = true;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bumper" || collision.gameObject.tag == "LevelMine")
        {
            overlappingMine = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bumper" || collision.gameObject.tag == "LevelMine")
        {
            // Leaving one object clears the flag even if another still overlaps; OnTriggerStay2D
            // sets it again on the next physics step.
            overlappingMine = false;
        }
    }
}

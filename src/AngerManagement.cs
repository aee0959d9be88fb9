/*
 * Counts the bumps this object takes while its PostWaveMovement is active, and raises an anger
 * signal when the count reaches a random goal. Hits arrive through OnTriggerEnter2D, and Update
 * compares them with the goal. When the goal is met, Update sets angry for one frame and
 * animateAngry for a quarter second. AnimationManager reads animateAngry to show the attack
 * sprite.
 */
using UnityEngine;

public class AngerManagement : MonoBehaviour
{
    private int hitCount = 0;
    private const int MAX_HITS = 8;
    private const int MIN_HITS = 4;
    private int currentHitGoal;
    private float angryAnimationTimer = MAX_ANGRY_TIMER;
    public bool angry;
    public bool animateAngry;
    private const float MAX_ANGRY_TIMER = 0.25f;
    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so the +1 makes the goal 4 to
        // 8 inclusive.
        currentHitGoal = Random.Range(MIN_HITS, MAX_HITS + 1);
    }

    // Update is called once per frame
    void Update()
    {
        // The count resets whenever post-wave movement stops, so the goal must be reached within
        // one continuous push.
        if(GetComponent<PostWaveMovement>().postWaveMoving == false)
        {
            hitCount = 0;
        }

        if(hitCount < currentHitGoal)
        {
            angry = false;
        } else if (hitCount >= currentHitGoal)
        {
            // angry stays true for only this frame, because hitCount is zeroed below and the next
            // Update sees 0 < goal.
            angry = true;
            animateAngry = true;
            currentHitGoal = Random.Range(MIN_HITS, MAX_HITS + 1);
            hitCount = 0;
        }

        if(animateAngry == true)
        {
            // animateAngry stays on for 0.25 seconds of deltaTime, after which the timer refills
            // for the next outburst.
            angryAnimationTimer -= Time.deltaTime;
            if(angryAnimationTimer <= 0.0f)
            {
                animateAngry = false;
                angryAnimationTimer = MAX_ANGRY_TIMER;
            }
        }


    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Boundry")
        {
            if(GetComponent<PostWaveMovement>().postWaveMoving == true)
            {
                // Capping at MAX_HITS keeps the count no higher than the largest possible goal, so
                // any goal can still be met.
                if(hitCount < MAX_HITS)
                {
                    hitCount += 1;
                }
            }
        } 

        if (collision.gameObject.name == "SinglePushWaveHorizontal(Clone)" || collision.gameObject.name == "SinglePushWaveVertical(Clone)")
        {
            if (GetComponent<PostWaveMovement>().postWaveMoving == true)
            {
                if (hitCount < MAX_HITS)
                {
                    hitCount += 1;
                }
            }
        }
    }

}

/*
 * Cycles a mine sprite through three frames every 0.2 seconds. The cycle runs slower during slowed
 * time and stops while the GameManager's PauseGame reports paused.
 */
using UnityEngine;

public class AnimateEnemyMine : MonoBehaviour
{
    public Sprite frame1;
    public Sprite frame2;
    public Sprite frame3;
    private int frameCount = 0;
    private float frameChangeTimer = MAX_FRAME_TIMER;
    private SpriteRenderer sr;
    private const float MAX_FRAME_TIMER = 0.2f;
    private GameObject gameManager;
    private float oldMovingSpeed;
    private float slowTimeScale = 0.4f;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        if(gameManager.GetComponent<PauseGame>().paused == false)
        {
            if(gameManager.GetComponent<TimeManager>().slowedDown == true)
            {
                // At the 0.4 scale, each frame lasts 0.2 / 0.4 = 0.5 seconds of real time.
                frameChangeTimer -= Time.deltaTime * slowTimeScale;
            } else
            {
                frameChangeTimer -= Time.deltaTime;
            }

            if(frameChangeTimer <= 0)
            {
                // The timer refills to its full value, so any overshoot below zero is dropped
                // rather than carried over.
                frameChangeTimer = MAX_FRAME_TIMER;

                // A sprite that is none of the three frames is never changed, so the renderer must
                // start on one of them.
                if(sr.sprite == frame1)
                {
                    sr.sprite = frame2;
                } else if (sr.sprite == frame2)
                {
                    sr.sprite = frame3;
                } else if (sr.sprite == frame3)
                {
                    sr.sprite = frame1;
                }
            }
        }
    }
}

/*
 * Flings an object on a random arc. Start picks a random spin, fall acceleration and launch
 * velocities. Update moves the object by those velocities each frame while pulling the vertical
 * velocity down. Spinning is skipped while the GameManager's PauseGame reports paused.
 */
using UnityEngine;

public class ThrowProjectilesAfterDeath : MonoBehaviour
{
    private int dropSpeed = 8;
    private static float MIN_ROTATE = 6f;
    private static float MAX_ROTATE = 10f;
    private static int MIN_DROP_SPEED = 8;
    private static int MAX_DROP_SPEED = 15;
    private static float MIN_Y_VEL = 6f;
    private static float MAX_Y_VEL = 8f;
    private static float MIN_X_VEL = -5f;
    private static float MAX_X_VEL = 5f;
    private float rotateSpeed = 1f;
    private float xVelocity = 0f;
    private float yVelocity = 0f;
    private Color color;
    private int nextColour;
    private bool beenHit = false;
    private GameObject gameManager;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        SetSpeedAndDirection();
    }

    // Update is called once per frame
    void Update()
    {
        if (!gameManager.GetComponent<PauseGame>().paused)
        {
            // Spins by rotateSpeed degrees each frame, not scaled by frame time.
            transform.Rotate(new Vector3(0f, 0f, rotateSpeed), Space.Self);
        }
        // dropSpeed works as gravity: with yVelocity 7 and dropSpeed 10, the object rises for 0.7
        // s, then falls.
        yVelocity = yVelocity - (dropSpeed * Time.deltaTime);
        Vector3 newPosition = transform.position;
        newPosition.x = newPosition.x + (xVelocity * 1 * Time.deltaTime);
        newPosition.y = newPosition.y + (yVelocity * 1 * Time.deltaTime);
        transform.position = newPosition;
    }

    void SetSpeedAndDirection()
    {
        rotateSpeed = Random.Range(MIN_ROTATE, MAX_ROTATE);
        // The integer overload excludes 15, so dropSpeed is 8 to 14.
        dropSpeed = Random.Range(MIN_DROP_SPEED, MAX_DROP_SPEED);

        yVelocity = Random.Range(MIN_Y_VEL, MAX_Y_VEL);
        // Redraws until the horizontal velocity is nonzero, so every object drifts sideways.
        do
        {
            xVelocity = Random.Range(MIN_X_VEL, MAX_X_VEL);
        } while (xVelocity == 0f);

        
    }
}

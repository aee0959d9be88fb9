/*
 * Flings an object upward and sideways at a random speed, then lets a constant downward pull bend
 * it into an arc while it spins. Start draws all the random values once, and Update integrates
 * them each frame.
 */
using UnityEngine;

public class ShellBehaviour : MonoBehaviour
{
    static float MIN_ROTATE = 8.0f;
    static float MAX_ROTATE = 15.0f;

    static int MIN_DROP_SPEED = 8;
    static int MAX_DROP_SPEED = 15;

    static float MIN_Y_VEL = 3.0f;
    static float MAX_Y_VEL = 8.0f;

    static float MIN_X_VEL = -5.0f;
    static float MAX_X_VEL = 5.0f;

    float xVelocity, yVelocity;
    int dropSpeed = 8;
    float rotateSpeed = 1;
    Color color;
    int nextColour;

    // Start is called before the first frame update
    void Start()
    {
        SetSpeedAndDirection();
    }

    // Update is called once per frame
    void Update()
    {
        // Spins by rotateSpeed degrees each frame, not scaled by Time.deltaTime.
        transform.Rotate(new Vector3(0, 0, rotateSpeed), Space.Self);

        //Vertical
        yVelocity -= dropSpeed * Time.deltaTime;

        //Horizontal
        Vector3 position = this.transform.position;
        position.x += xVelocity * 1 * Time.deltaTime;
        position.y += yVelocity * 1 * Time.deltaTime;
        transform.position = position;
    }

    void SetSpeedAndDirection()
    {
        rotateSpeed = UnityEngine.Random.Range(MIN_ROTATE, MAX_ROTATE);
        // Integer range, so 8 to 14.
        dropSpeed = UnityEngine.Random.Range(MIN_DROP_SPEED, MAX_DROP_SPEED);

        yVelocity = UnityEngine.Random.Range(MIN_Y_VEL, MAX_Y_VEL);
        do
        {
            // Redrawn until nonzero, so the shell always drifts sideways.
            xVelocity = UnityEngine.Random.Range(MIN_X_VEL, MAX_X_VEL);
        } while (xVelocity == 0);
    }
}

/*
 * Moves a bullet in a straight line at xSpeed and ySpeed units per second, scaled by 0.4 while
 * TimeManager reports slowed time.
 */
using UnityEngine;

public class BulletBehavior : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;
    private GameObject gameManager;
    private float slowTimeScale = 0.4f;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    // Update is called once per frame
    void Update()
    {

        
        Vector2 tempPosition = transform.position;

        if(gameManager.GetComponent<TimeManager>().slowedDown == true)
        {
            // The positive and negative branches apply the same formula, and a zero speed leaves
            // that axis unchanged. For example, xSpeed 5 with deltaTime 0.02 in slowed time moves
            // 5 × 0.02 × 0.4 = 0.04 units.
            if (xSpeed > 0)
            {
                tempPosition.x += xSpeed * (Time.deltaTime * slowTimeScale);
            }
            else if (xSpeed < 0)
            {
                tempPosition.x += xSpeed * (Time.deltaTime * slowTimeScale);
            }

            if (ySpeed > 0)
            {
                tempPosition.y += ySpeed * (Time.deltaTime * slowTimeScale);
            }
            else if (ySpeed < 0)
            {
                tempPosition.y += ySpeed * (Time.deltaTime * slowTimeScale);
            }
        } else
        {
            if (xSpeed > 0)
            {
                tempPosition.x += xSpeed * Time.deltaTime;
            }
            else if (xSpeed < 0)
            {
                tempPosition.x += xSpeed * Time.deltaTime;
            }

            if (ySpeed > 0)
            {
                tempPosition.y += ySpeed * Time.deltaTime;
            }
            else if (ySpeed < 0)
            {
                tempPosition.y += ySpeed * Time.deltaTime;
            }
        }







        // The position is written back once, after both axes are updated.
        transform.position = tempPosition;
    }
}

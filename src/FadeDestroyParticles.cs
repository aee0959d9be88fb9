/*
 * Fades a sprite's alpha down each frame and destroys the object once alpha reaches zero. While
 * the game manager's TimeManager reports slowed-down time, the fade runs at 0.4 of its normal
 * rate.
 */
using UnityEngine;

public class FadeDestroyParticles : MonoBehaviour {

    private Color tempColor;
    private float slowTimeScale = 0.4f;
    
	public float alphaChangeSpeed = 1f;

    GameObject gameManager;

    void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        tempColor = gameObject.GetComponent<SpriteRenderer>().color;
	}
	
	void Update () {
		if(tempColor.a > 0)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                tempColor.a -= (alphaChangeSpeed  * Time.deltaTime) * slowTimeScale;
            }
            else
            {
                tempColor.a -= alphaChangeSpeed * Time.deltaTime;
            }
        }
        else
        {
            Destroy(gameObject);
        }
        

        // tempColor is a struct copy of the renderer's color, so the fade only shows once it is
        // assigned back here.
        gameObject.GetComponent<SpriteRenderer>().color = tempColor;
	}
}

/*
 * Fades the sprite's alpha at alphaChangeSpeed per second, scaled down while time is slowed, and
 * destroys the object once alpha reaches zero.
 */
using UnityEngine;

public class FadeClusterExplosion : MonoBehaviour {

    //PUBLIC
    public float alphaChangeSpeed = 1.5f;

    //PRIVATE
    private Color tempColor;
    private GameObject gameManager;

    //EXTRA
    private float slowTimeScale = .4f;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        tempColor = gameObject.GetComponent<SpriteRenderer>().color;
    }

    // Update is called once per frame
    void Update()
    {
        if (tempColor.a > 0)
        {
            if (gameManager.GetComponent<TimeManager>().slowedDown)
            {
                // With the default 1.5, alpha 1 fades in about 0.67 s normally and about 1.67 s
                // when slowed.
                tempColor.a -= alphaChangeSpeed * (Time.deltaTime * slowTimeScale);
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
        // Color is a struct, so the changed copy must be written back to show.
        gameObject.GetComponent<SpriteRenderer>().color = tempColor;
    }
}

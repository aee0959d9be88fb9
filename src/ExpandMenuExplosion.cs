/*
 * Animates one menu explosion sprite. Each frame it grows the scale on both axes by 13 per second
 * until x reaches 10, then lowers the sprite's alpha by 3 per second and destroys the object once
 * alpha is 0. Example: from scale 1, growth takes about 0.7 seconds, and the fade from alpha 1
 * takes about 0.33 seconds.
 */
using UnityEngine;

public class ExpandMenuExplosion : MonoBehaviour
{

    private float growSpeed = 13f;
    private float slowTimeScale = 0.4f;
    public const float MAX_SIZE = 10f;

    Color tempColor;
    const float ALPHA_DECREMENT = 3f;

    GameObject audioManager;

    // Use this for initialization
    void Start ()
    {
        tempColor = gameObject.GetComponent<SpriteRenderer>().color;
    }
	
	// Update is called once per frame
	void Update ()
    {
        tempColor = gameObject.GetComponent<SpriteRenderer>().color;

        Vector2 tempScale = transform.localScale;

        if (transform.localScale.x < MAX_SIZE)
        {
            tempScale.x += growSpeed * Time.deltaTime;
            tempScale.y += growSpeed * Time.deltaTime;
        }

        transform.localScale = tempScale;

        if (transform.localScale.x >= MAX_SIZE)
        {
            tempColor.a -= ALPHA_DECREMENT * Time.deltaTime;
            gameObject.GetComponent<SpriteRenderer>().color = tempColor;
        }

        if (gameObject.GetComponent<SpriteRenderer>().color.a <= 0)
        {
            Destroy(gameObject);
        }
	}
}

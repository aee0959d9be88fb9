/*
 * Tints the explosion sprite once, at Start, with one of five colours at 0.6 alpha.
 */
using UnityEngine;

public class AssignEnemyExplosionColour : MonoBehaviour
{
    private const float ALPHA_VALUE = 0.6f;
    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range returns 0 to 5. Values 0 to 3 each pick one colour, and
        // both 4 and 5 fall into the last branch, so that colour is twice as likely as each of the
        // others.
        float randomColorValue = Random.Range(0, 6);
        if(randomColorValue < 1) { gameObject.GetComponent<SpriteRenderer>().color = new Color(0.933f, 0.568f, 0.768f, ALPHA_VALUE); }
        else if (randomColorValue < 2) { gameObject.GetComponent<SpriteRenderer>().color = new Color(0.929f, 0.603f, 0.529f, ALPHA_VALUE); }
        else if(randomColorValue < 3) { gameObject.GetComponent<SpriteRenderer>().color = new Color(0.725f, 0.529f, 0.811f, ALPHA_VALUE); }
        else if (randomColorValue < 4) { gameObject.GetComponent<SpriteRenderer>().color = new Color(0.858f, 0.301f, 0.572f, ALPHA_VALUE); }
        else if(randomColorValue <= 5) { gameObject.GetComponent<SpriteRenderer>().color = new Color(0.580f, 0.603f, 0.941f, ALPHA_VALUE); }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

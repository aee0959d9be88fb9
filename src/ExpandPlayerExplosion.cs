using UnityEngine;

/// <summary>
/// The player's fart: grows to maxSize, then fades out and destroys itself. Slow motion slows
/// both. On start it asks for the big explosion sound if it is powered up, else the normal one.
/// </summary>
public class ExpandPlayerExplosion : MonoBehaviour
{
    // Set by SelfExplode right after Instantiate: 23, or 33 with the power-up.
    public float maxSize = NORMAL_SIZE;

    private float growSpeed = 13f;
    private float slowTimeScale = 0.4f;
    const float NORMAL_SIZE = 23f;
    const float ALPHA_DECREMENT = 3f;

    Color tempColor;
    GameObject gameManager;
    GameObject audioManager;

    void Start ()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        audioManager = GameObject.FindGameObjectWithTag("AudioManager");

        if (maxSize > NORMAL_SIZE)
        {
            audioManager.GetComponent<PlayPlayerBigExplosionSound>().playSound = true;
        }
        else
        {
            audioManager.GetComponent<PlayPlayerExplosionSound>().playSound = true;
        }
    }

    void Update ()
    {
        float deltaTime = Time.deltaTime;

        if (gameManager.GetComponent<TimeManager>().slowedDown)
        {
            deltaTime *= slowTimeScale;
        }

        Vector3 tempScale = transform.localScale;

        if (tempScale.x < maxSize)
        {
            tempScale.x += growSpeed * deltaTime;
            tempScale.y += growSpeed * deltaTime;
            transform.localScale = tempScale;
        }
        else
        {
            tempColor = GetComponent<SpriteRenderer>().color;
            tempColor.a -= ALPHA_DECREMENT * deltaTime;
            GetComponent<SpriteRenderer>().color = tempColor;

            // Once it is gone, SelfExplode lets the player fart again.
            if (tempColor.a <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}

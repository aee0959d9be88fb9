/*
 * Removes a power-up when it overlaps an object tagged Bumper or LevelMine. Before removal it
 * scatters eight debris pieces outward and sets PowerUpManager.nextSpawnTime on the
 * GameManager-tagged object to 1. Start must run before any trigger event, because both trigger
 * handlers use the cached manager object.
 */
using UnityEngine;

public class DestroyPowerUpOnOverlap : MonoBehaviour
{
    public GameObject debris;
    private GameObject gameManager;

    private void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    /// <summary>
    /// On the first contact with a bumper or mine, the debris is fired and the spawn delay is
    /// written before Destroy, so both steps still happen while this object exists.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bumper" || collision.gameObject.tag == "LevelMine")
        {
            fireParticles();
            // The new value goes to the shared PowerUpManager, so the next power-up timing is set
            // by this component rather than by the one that spawned it.
            gameManager.GetComponent<PowerUpManager>().nextSpawnTime = 1f;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Does the same handling as on enter, but on every physics step while the overlap lasts, so
    /// removal does not rely on the single enter event.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bumper" || collision.gameObject.tag == "LevelMine")
        {
            fireParticles();
            gameManager.GetComponent<PowerUpManager>().nextSpawnTime = 1f;
            Destroy(gameObject);
        }
    }

    private void fireParticles()
    {
        // Each index gets its own push direction. Indices 0 to 3 push along the four axes with
        // 0.01. Indices 4 to 7 push diagonally with 0.0125 on each axis, a magnitude of about
        // 0.0177, so the diagonal pieces start slightly faster.
        for (int i = 0; i < 8; i++)
        {
            GameObject debrisPiece = Instantiate(debris, transform.position, Quaternion.identity);

            if (i == 0)
            {
                debrisPiece.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.01f, 0f));
            }
            else if (i == 1)
            {
                debrisPiece.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 0.01f));
            }
            else if (i == 2)
            {
                debrisPiece.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, -0.01f));
            }
            else if (i == 3)
            {
                debrisPiece.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.01f, 0f));
            }
            else if (i == 4)
            {
                debrisPiece.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0125f, 0.0125f));
            }
            else if (i == 5)
            {
                debrisPiece.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0125f, -0.0125f));
            }
            else if (i == 6)
            {
                debrisPiece.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0125f, 0.0125f));
            }
            else if (i == 7)
            {
                debrisPiece.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0125f, -0.0125f));
            }
        }
    }
}

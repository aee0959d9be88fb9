using UnityEngine;

public class AwardExtraBomb : MonoBehaviour
{
    GameObject gameManager;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the Player tag collects the bomb; the pickup is destroyed so it cannot be counted
    /// twice.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            gameManager.GetComponent<PowerUpManager>().extraBombGiven = true;
            gameManager.GetComponent<BombManager>().bombCount += 1;
            Destroy(gameObject);
        }
    }
}

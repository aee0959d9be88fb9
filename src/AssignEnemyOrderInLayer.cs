using UnityEngine;

public class AssignEnemyOrderInLayer : MonoBehaviour
{
    private GameObject gameManager;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        // Each enemy takes the next counter value, so later spawns draw above earlier ones. The
        // shared counter only grows.
        GetComponent<SpriteRenderer>().sortingOrder = gameManager.GetComponent<EnemyOrderManagement>().orderInLayer;
        gameManager.GetComponent<EnemyOrderManagement>().orderInLayer += 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

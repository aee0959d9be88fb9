using UnityEngine;

public class ExplosionPowerUp : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only objects tagged "Player" are affected. They must carry SelfExplode, or this throws. This
    /// script does not remove the pickup itself.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<SelfExplode>().poweredUp = true; //set poweredUp to true so tha our player can self explode now
        }
    }
}

using UnityEngine;

public class MenuExplosions : MonoBehaviour {

    public GameObject explosion;
    /// <summary>
    /// Time between bursts is picked at random from 0.5 to 2 seconds.
    /// </summary>
    private const float MAX_TIMER = 2f; //max and min range are this values
    private const float MIN_TIMER = 0.5f;

    float maxX = 8f;
    float maxY = 5f;

    /// <summary>
    /// Starting at the maximum means the first burst comes 2 seconds after load.
    /// </summary>
    float timer = MAX_TIMER;

    // Use this for initialization
    void Start ()
    {
        		
	}
	
	// Update is called once per frame
	void Update ()
    {
        timer -= Time.deltaTime;

		if(timer <= 0)
        {
            timer = Random.Range(MIN_TIMER, MAX_TIMER);

            // Spawn area from -8 to 8 and from -5 to 5 in world units, around the origin.
            float x = Random.Range(-maxX, maxX);
            float y = Random.Range(-maxY, maxY);

            Instantiate(explosion, new Vector2(x, y), Quaternion.identity);
        }
	}

}

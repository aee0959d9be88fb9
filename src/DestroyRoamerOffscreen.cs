using UnityEngine;

/// <summary>
/// Removes an enemy once it is more than 30 units sideways or 20 units vertically from the origin.
/// </summary>
public class DestroyRoamerOffscreen : MonoBehaviour {

	float maxX = 30f;
	float maxY = 20f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x > maxX || transform.position.x < -maxX || transform.position.y > maxY || transform.position.y < -maxY) {
			Destroy(gameObject);
		}
	}
}

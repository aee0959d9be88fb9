using UnityEngine;

public class RotateTitleSprite : MonoBehaviour {

    public float rotateSpeed = 1f;
    
    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Rotates by a fixed amount per frame with no deltaTime, so spin speed follows the frame
        // rate; 1 degree at 60 fps is 60 degrees a second.
        transform.Rotate(new Vector3(0, 0, rotateSpeed), Space.Self);
	}
}

using UnityEngine;

/// <summary>
/// Holds the last warp point this enemy used.
/// </summary>
public class ManageEnemyWarp : MonoBehaviour {

    //PUBLIC
    public GameObject lastWarpPoint;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

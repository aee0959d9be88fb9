using UnityEngine;

/// <summary>
/// Picks one of the two title logos at random each time the scene starts.
/// </summary>
public class AlternateTitleSprite : MonoBehaviour {
	private SpriteRenderer sr;
	public Sprite logo1;  //First title logo
	public Sprite logo2; //Logo for the second

	private int chosenLogo;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
		// The upper bound of the int overload is exclusive, so this yields only 1 or 2.
		chosenLogo = Random.Range (1, 3);

		if (chosenLogo == 1) {
			sr.sprite = logo1;
		}else {
			sr.sprite = logo2;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

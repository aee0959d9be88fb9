/*
 * Shows a floating score number that grows and then fades out before destroying its own object.
 * Start writes pointsToDisplay into the TextMesh once, so the value must be set before the first
 * frame. Each Update then enlarges the scale, counts down a short delay and lowers alpha. Every
 * rate is multiplied by slowTimeScale while the GameManager's TimeManager reports slowedDown.
 */
using UnityEngine;

public class ManagePointWorthDisplay : MonoBehaviour
{
	GameObject gameManager;
	
	public float pointsToDisplay;
	TextMesh theText;
	
	const float TEXT_SIZE_INCREMENT = 1.0f;
	
	float preFadeTimer = 0.5f;
	Color tempColor;
	const float ALPHA_DECREMENT = 2.5f;
	
	float slowTimeScale = 0.4f;
	
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag ("GameManager");
		theText = GetComponent<TextMesh> ();
		theText.text = pointsToDisplay.ToString();
		tempColor = theText.color;
	}
	
	void Update () 
	{
		Vector2 textSize = transform.localScale;
		
		if (gameManager.GetComponent<TimeManager>().slowedDown)
		{
			textSize.x += TEXT_SIZE_INCREMENT * (Time.deltaTime * slowTimeScale);
			textSize.y += TEXT_SIZE_INCREMENT * (Time.deltaTime * slowTimeScale);
		}
		else
		{
			textSize.x += TEXT_SIZE_INCREMENT * Time.deltaTime;
			textSize.y += TEXT_SIZE_INCREMENT * Time.deltaTime;
		}
		
		transform.localScale = textSize;
		
		if (gameManager.GetComponent<TimeManager>().slowedDown)
			preFadeTimer -= (Time.deltaTime * slowTimeScale);
		else
			preFadeTimer -= Time.deltaTime;
		
		// Example: in normal time the text waits 0.5 s, then alpha drops 2.5 per second, so a
		// fully opaque label disappears about 0.4 s later; while slowed, both phases take 2.5
		// times as long.
		if (preFadeTimer <= 0)
		{
			if (gameManager.GetComponent<TimeManager>().slowedDown)
			{
				tempColor.a -= (ALPHA_DECREMENT * (Time.deltaTime * slowTimeScale));
			}
			else
			{
				tempColor.a -= ALPHA_DECREMENT * Time.deltaTime;
			}
			
			theText.color = tempColor;
		}
		
		// This tests the color actually applied to the TextMesh, so the object is destroyed on the
		// first frame alpha reaches zero or below.
		if (theText.color.a <= 0)
		{
			Destroy (this.gameObject);
		}
	}
}

/*
 * Sets the alpha of the HUD and menu labels every frame while keeping their red, green and blue
 * values. While PauseGame reports paused, only the pause label is made opaque and the others keep
 * their last alpha. At game over, the level, power-up, pause and submitting labels become opaque.
 * During play, all seven labels are dimmed to alphaValue. The label fields are public but hidden
 * from the Inspector, and each branch reads them directly, so they must be assigned before Update
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManageTextAlpha : MonoBehaviour
{
	[HideInInspector]
	public Text levelLabel;
	
	[HideInInspector]
	public Text powerUpLabel;

	[HideInInspector]
	public Text pauseLabel;

	[HideInInspector]
	public Text resumeLabel;
	
	[HideInInspector]
	public Text exitLabel;

	[HideInInspector]
	public Text submitLabel;

	[HideInInspector]
	public Text submittingLabel;
	
	Color lastColor;
	/// <summary>
	/// Alpha given to every label during normal play; 0.8 leaves them slightly see-through.
	/// </summary>
	float alphaValue = 0.8f;

	void Start ()
	{

	}

	void Update () 
	{
		if (GetComponent<PauseGame>().paused)
		{
			// lastColor is only a scratch copy, so that the new Color can reuse the label's
			// current red, green and blue.
			lastColor = pauseLabel.color;
			
			pauseLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, 1);
		}
		else if (!GetComponent<PauseGame>().paused && GetComponent<LiveManager>().gameOver)
		{
			lastColor = levelLabel.color;

			levelLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, 1);
			
			lastColor = powerUpLabel.color;
			
			powerUpLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, 1);
			
			lastColor = pauseLabel.color;
			
			pauseLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, 1);

			lastColor = submittingLabel.color;
			
			submittingLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, 1);
		}
		else if (!GetComponent<PauseGame>().paused && !GetComponent<LiveManager>().gameOver)
		{
			lastColor = levelLabel.color;

			levelLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, alphaValue);
			
			lastColor = powerUpLabel.color;
			
			powerUpLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, alphaValue);
			
			lastColor = pauseLabel.color;
			
			pauseLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, alphaValue);

			lastColor = resumeLabel.color;
			
			resumeLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, alphaValue);
			
			lastColor = exitLabel.color;
			
			exitLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, alphaValue);

			lastColor = submitLabel.color;
			
			submitLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, alphaValue);

			lastColor = submittingLabel.color;
			
			submittingLabel.color = new Color (lastColor.r, lastColor.g, lastColor.b, alphaValue);
		}
	}
}

/*
 * Runs the pause menu. Pause or Cancel freezes the game by setting Time.timeScale to 0 and shows
 * two entries, Resume at index 1 and Exit at index 2. While paused, arrows or W/S and single
 * flicks of the Rewired vertical axis move the selection with wraparound, and the selected label
 * pulses. Update handles resume directly, then executeMenuSelection acts on the chosen entry.
 * ManageTextAlpha, MusicManager and TimeManager read paused.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class PauseGame : MonoBehaviour
{
	public bool paused;
	
	public Text pausedText;
	
	public Text resumeText;
	
	public Text exitText;
	
	public bool justPaused;
	
	public bool justUnpaused;
	
	int menuIndex = MIN_MENU_INDEX;
	const int MIN_MENU_INDEX = 1;
	const int MAX_MENU_INDEX = 2;
	
	bool selectionMade;
	
	/// <summary>
	/// Opaque label color; ResetTextColor puts both entries back to it.
	/// </summary>
	Color fullColor = new Color32 (255, 171, 249, 255);
	float alphaChangeSpeed = 2.5f;
	
	/// <summary>
	/// Axis value from the previous paused frame, so holding the stick counts as one step rather
	/// than one step per frame.
	/// </summary>
	float lastJoystickMovement;

	public int playerId = 0;
	
	Rewired.Player player;

	void Start ()
	{
		ResetTextColor ();

		player = ReInput.players.GetPlayer(playerId);
	}

	void Update()
	{
		if (paused)
		{
			bool moveOneUp = Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.W);
		
			bool moveOneDown = Input.GetKeyDown (KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.S);

			bool pressedUp = false;
		
			bool pressedDown = false;
		
			// Only a change to exactly 1 counts as a press; a partly tilted stick never registers.
			if (player.GetAxis("Move Vertical") == 1 && lastJoystickMovement != 1)
			{
				pressedUp = true;
			}
			else if (player.GetAxis("Move Vertical") != 1)
			{
				pressedUp = false;
			}
		
			if (player.GetAxis("Move Vertical") == -1 && lastJoystickMovement != -1)
			{
				pressedDown = true;
			}
			else if (player.GetAxis("Move Vertical") != -1)
			{
				pressedDown = false;
			}
		
			lastJoystickMovement = player.GetAxis("Move Vertical");
		
			if (moveOneDown || moveOneUp || pressedUp || pressedDown)
			{
				if ((moveOneDown || pressedDown) && menuIndex < MAX_MENU_INDEX)
				{
					menuIndex ++;
				}
				else if ((moveOneDown || pressedDown) && menuIndex >= MAX_MENU_INDEX)
				{
					menuIndex = MIN_MENU_INDEX;
				}
				else if ((moveOneUp || pressedUp) && menuIndex > MIN_MENU_INDEX)
				{
					menuIndex --;
				}
				else if ((moveOneUp || pressedUp) && menuIndex <= MIN_MENU_INDEX)
				{
					menuIndex = MAX_MENU_INDEX;
				}
			
				// Both labels return to full color so the entry just left does not stay half
				// faded, and the pulse restarts by fading down from alpha 1.
				ResetTextColor ();
				alphaGoingUp = false;
			}
			
			ChangeTextColour();
		}
		
		// While paused on Resume, any of these five buttons resumes here. On Exit, Pause, Confirm,
		// Slow Time or Explode are handled by executeMenuSelection instead, and Cancel does
		// nothing.
		if (player.GetButtonDown ("Pause") || player.GetButtonDown ("Cancel") || player.GetButtonDown ("Confirm") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Explode"))
		{
			if (!GetComponent<LiveManager>().gameOver && menuIndex == 1 && paused)
			{
				if (justUnpaused)
				{
					justUnpaused = false;
				}
				
				paused = false;

				Time.timeScale = 1;

				pausedText.text = "";

				resumeText.text = "";

				exitText.text = "";
			}
			else if((player.GetButtonDown ("Pause") || player.GetButtonDown("Cancel")) && !GetComponent<LiveManager>().gameOver && menuIndex == 1 && !paused)
			{
				justPaused = true;
				
				paused = true;
				
				Time.timeScale = 0;
				
				pausedText.text = "PAUSED!";
				
				resumeText.text = "RESUME";
				
				exitText.text = "EXIT";
			}
		}
		
		if (paused)
		{
			executeMenuSelection ();
		}
	}
	
	void ResetTextColor()
	{
		resumeText.GetComponent<Text>().color = fullColor;
		
		exitText.GetComponent<Text>().color = fullColor;
		
		tempColor = fullColor;
	}
	
	Color tempColor;

	bool alphaGoingUp;
	
	void ChangeTextColour()
	{
		if (paused)
		{
			// Alpha swings between 0.5 and 1 at 2.5 per second of real time, because scaled delta
			// time is zero while timeScale is 0; one sweep from 1 to 0.5 takes 0.2 s.
			if (tempColor.a <= 0.5f)
			{
				alphaGoingUp = true;
			}
			else if (tempColor.a >= 1)
			{
				alphaGoingUp = false;
			}
			
			if (alphaGoingUp)
			{
				tempColor.a += alphaChangeSpeed * Time.unscaledDeltaTime;	
			}
			else
			{
				tempColor.a -= alphaChangeSpeed * Time.unscaledDeltaTime;
			}
		}
		else
		{
			tempColor.a = 1;
		}

		if (menuIndex == 1)
		{
			resumeText.GetComponent<Text>().color = tempColor;
		}
		else if (menuIndex == 2)
		{
			exitText.GetComponent<Text>().color = tempColor;
		}
	}
	
	void executeMenuSelection()
	{
		// On the frame the menu opens, the button that opened it is still down, so this read is
		// skipped for that one frame to avoid selecting at once.
		if (!justPaused)
		{
			selectionMade = player.GetButtonDown ("Pause") || player.GetButtonDown ("Confirm") || player.GetButtonDown ("Slow Time") || player.GetButtonDown ("Explode");
		}
		
		justPaused = false;
		
		if (selectionMade)
		{
			if (menuIndex == 1)
			{
				justUnpaused = true;
				
				paused = false;

				Time.timeScale = 1;

				pausedText.text = "";

				resumeText.text = "";

				exitText.text = "";
			}
			else if (menuIndex == 2)
			{
				// Time.timeScale is global and survives the scene load, so it is set back to 1 for
				// the menu scene.
				SceneManager.LoadScene ("MenuScene");

				Time.timeScale = 1;
			}
		}
	}
}

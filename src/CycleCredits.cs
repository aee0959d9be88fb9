using UnityEngine;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Pages the credits panel on controller input. Escape or Cancel closes it and resets the page
/// count.
/// </summary>
public class CycleCredits : MonoBehaviour {
	public GameObject creditsPanel;

	//Text to be changed when cycling through the credits
	public Text titleText;
	public Text mainText;

	//Counts presses of confirm while the panel is open
	private int cycleCount = 0;

	//RE INPUT
	public int playerId; //The Rewired player id of this character

	//The Rewired Player
	private Player player;

	//Use this for initialization
	void Start ()
	{
		player = ReInput.players.GetPlayer(playerId); //Get the Rewired Player for this player
	}

	// Update is called once per frame
	void Update () {
		//press escape to close the credits panel
		if (creditsPanel != null && creditsPanel.activeSelf) {
			// This check runs before the confirm check, so a Cancel press closes the panel without
			// also counting as a page turn.
			if(Input.GetKeyDown(KeyCode.Escape) || player.GetButtonDown("Cancel")){
				cycleCount = 0; //Reset cycle count

				creditsPanel.SetActive (false); //Close the credits panel
			}
		}



		if (creditsPanel != null && creditsPanel.activeSelf){ //If the panel is open..
			// Any of these four buttons advances the page. A press that opens the panel can also
			// count as the first press if it lands in the same frame.
			if(player.GetButtonDown("Confirm") || player.GetButtonDown("Pause") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Explode")){

				cycleCount++; //Increment

				if(cycleCount == 1){ //If one, show the credits page
					titleText.text = "CREDITS!";
					mainText.text = "GAME DESIGN, CODING, AND ADDITIONAL ART BY\nIXMEDOR\n\nART AND CHARACTER DESIGN BY\nJUNO GRAYFIELD\nART.EXAMPLE/JUNO_GRAYFIELD\n\nMUSIC BY\nPELNELIO\nMUSIC.EXAMPLE\n\nTESTED BY\nPELNELIO, SAM WELLER, JUNO GRAYFIELD, AND OTHERS WHO HAVE CHOSEN TO BE ANONYMOUS";
				}else if(cycleCount >= 2){ 
					cycleCount = 0; //Reset
					titleText.text = "CREDITS!";
					mainText.text = "GAME DESIGN, CODING, AND ADDITIONAL ART BY\nIXMEDOR\n\nART AND CHARACTER DESIGN BY\nJUNO GRAYFIELD\nART.EXAMPLE/JUNO_GRAYFIELD\n\nMUSIC BY\nPELNELIO\nMUSIC.EXAMPLE\n\nTESTED BY\nPELNELIO, SAM WELLER, JUNO GRAYFIELD, AND OTHERS WHO HAVE CHOSEN TO BE ANONYMOUS";
					creditsPanel.SetActive (false); //Close the panel
				}
			}
		}
	}
}

/*
 * Steps a how-to-play panel through six pages of text, one page per press of any of four Rewired
 * buttons. It closes the panel on the press after the last page, or at once on Escape or Cancel.
 * Nothing here opens the panel; the script only reads whether it is active. The page number lives
 * in cycleCount, and every way of closing resets it to zero and clears both text fields, so a
 * reopened panel starts blank and its next press shows the first page.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class CycleHowToPlay : MonoBehaviour {
	public GameObject howToPlayPanel;

	//Text to be changed when cycling through the pages of how to play
	public Text titleText;
	public Text mainText;

	//Counts presses of confirm, one per page
	private int cycleCount = 0;

	//RE INPUT
	public int playerId; //The Rewired player id of this character

	//The Rewired Player
	private Player player;

	//Use this for initialization
	void Start ()
	{
		// Update reads player every frame, and Unity runs Start before the first Update. playerId
		// is read only here, so it must be set in the Inspector beforehand.
		player = ReInput.players.GetPlayer(playerId); //Get the Rewired Player for this player
	}

	// Update is called once per frame
	void Update () {
		//press escape to close how to play panel
		if (howToPlayPanel != null && howToPlayPanel.activeSelf) {
			// Escape comes from Unity's own Input while Cancel goes through Rewired, so either the
			// keyboard key or a mapped Cancel button closes the panel.
			if(Input.GetKeyDown(KeyCode.Escape) || player.GetButtonDown("Cancel")){
				cycleCount = 0; //Reset cycle count
				// Clearing both texts here matches the clearing on the final press, so a reopened
				// panel never shows a stale page.
				titleText.text = "";
				mainText.text = "";

				howToPlayPanel.SetActive (false); //Close the how to play panel
			}
		}



		// activeSelf is checked again because the block above may just have closed the panel. As a
		// result, a frame that presses both Cancel and Confirm closes the panel without advancing
		// a page.
		if (howToPlayPanel != null && howToPlayPanel.activeSelf){ //If the panel is open..
			if(player.GetButtonDown("Confirm") || player.GetButtonDown("Pause") || player.GetButtonDown("Slow Time") || player.GetButtonDown("Explode")){

				// Example: after five presses cycleCount is 5. The sixth press makes it 6 and
				// shows the last page, and the seventh makes it 7 and falls into the closing
				// branch.
				cycleCount++; //Increment

				if(cycleCount == 1){ //If one, show the story page
					titleText.text = "THE STORY!";
					mainText.text = "It is the far future!\n\nMeat and dairy products are now created in labs, and are indistinguishable from the real thing. Plus, they have improved nutritional value!\n\nAs a result, the demand for cows has dropped! Some herds still live in the wild, while others are popular attractions at zoos.\n\nThey, along with many other animals in this future, are now endangered. Partly thanks to the lower demand, but also due to humanity still advancing technology which harms the environment of the Earth. Industrial parks sprawl for miles, paving over the wonder of the old world.\n\nAND NOW! Renegade machines, mutated animals and waste have risen up to claim the entire Earth for themselves, once and for all! It's up to one wild cow, Daisy Duke, to stop them with the power of her methane infused farts, the mutant's and machine's only known weakness!\n\nSurvive 50 levels and save the world!\n\nPRESS CONFIRM TO CONTINUE!";
				}else if(cycleCount == 2){ 
					titleText.text = "HOW TO PLAY!";
					mainText.text = "Enemies will spawn on each level! Eliminate them all to move on to the next!\n\nTo take out an enemy, move near them and LET OFF A FART!!! Any enemies caught in the stench radius will EXPLODE!\n\nEven better, any enemy caught in the explosion of another enemy will also explode, allowing you to create chain reactions!\n\nThe bigger the chain, the bigger the combo bonus!\n\nPRESS CONFIRM TO CONTINUE!";
				}else if(cycleCount == 3){ 
					titleText.text = "HOW TO PLAY!";
					mainText.text = "BUT BE WARNED!\n\nYour farts are limited, so don't go popping off willy nilly!\n\nLuckily, a gas meter is always building up! Once it's full, you will get an extra fart! But also, the bigger an explosion chain, the quicker it fills!\n\nIMPORTANT: You can only fart again once your last one evaporates! Too much methane is bad for the atmosphere, after all!\n\nYou can also only fart in the 'EXPLOSION ZONE' in the middle of each level!\n\nAnother note: there are also enemies that fly in from the edges of the screen! You don't need to destroy them to progress but you CAN use them to help chain combos together!\n\nPRESS CONFIRM TO CONTINUE!";
				}else if(cycleCount == 4){ 
					titleText.text = "HOW TO PLAY!";
					mainText.text = "You also have the power of SLOWMOO!!!\n\nThis will slow down time for a limited period but YOU will still move at normal speed!\n\nYou can also push enemies by firing MOOVES at them! (Moo + wave = moove!) Be careful, as they can still attack while you're moving them, but you may touch them unharmed while they are flashing blue!\n\nUse these abilities to herd enemies together and create huge explosion chains!\n\nHerd, herd, herd! Herd is the word!\n\nPRESS CONFIRM TO CONTINUE!";
				}else if(cycleCount == 5){ 
					titleText.text = "HOW TO PLAY!";
					mainText.text = "BUT! Don't spend too much time herding enemies together! Take too long to blow up an enemy, and the DEATH OF COWS will chase you! It won't leave until you die or you blow an enemy up!\n\nFURTHERMORE!\n\nThere is a time bonus! The quicker you finish a level, the higher the bonus will be!\n\nPRESS CONFIRM TO CONTINUE!";
				}else if(cycleCount == 6){ 
					titleText.text = "HOW TO PLAY!";
					mainText.text = "The enemies you encounter have different behaviours and attacks! When you face new ones, study them to learn how to best deal with their threat!\n\nPower-ups will also appear to help you in your quest! Simply move over them to pick them up!\n\nGOOD LUCK OUT THERE!\n\nNOW GET A MOO-VE ON!!!";
				}else if(cycleCount >= 7){ 
					cycleCount = 0; //Reset
					titleText.text = "";
					mainText.text = "";
					howToPlayPanel.SetActive (false); //Close the panel
				}
			}
		}
	}
}

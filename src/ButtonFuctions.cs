using UnityEngine;

public class ButtonFuctions : MonoBehaviour {
	public GameObject optionsPanel; //Ref to the options panel so we can open and close it.


	//Closes the options panel
	public void CloseOptionsPanel(){
		// The music is adjusted before the panel closes, so the volume or pitch chosen in the
		// options is applied right away.
		GetComponent<AdjustMusicVolume> ().adjustMenuMusic (); //Adjust the music so we can hear what pitches we're set to
		optionsPanel.SetActive (false); //Close the options panel
	}



}

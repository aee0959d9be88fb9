using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Options screen that rebinds each control to the next key pressed, then stores it in PlayerPrefs.
/// </summary>
public class AssignControls : MonoBehaviour {
	private Transform menuPanel;
	private Event keyEvent;
	private Text buttonText;
	private KeyCode newKey;

	private bool waitingForKey; //Name self explannatory

	void Start(){
		// The labels are matched by child name. Any button renamed in the scene silently keeps its
		// old text.
		menuPanel = transform.Find ("OptionsPanel");
		waitingForKey = false;

		//Find all the buttons, set their text values to whatever their key is
		for (int i = 0; i < menuPanel.childCount; i++) {
			if (menuPanel.GetChild (i).name == "MoveUpButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.moveUp.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "MoveRightButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.moveRight.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "MoveDownButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.moveDown.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "MoveLeftButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.moveLeft.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "ShootUpButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.shootUp.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "ShootUpRightButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.shootUpRight.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "ShootRightButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.shootRight.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "ShootDownRightButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.shootDownRight.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "ShootDownButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.shootDown.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "ShootDownLeftButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.shootDownLeft.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "ShootLeftButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.shootLeft.ToString ();
				continue;
			}
			if (menuPanel.GetChild (i).name == "ShootUpLeftButton") {
				menuPanel.GetChild (i).GetComponentInChildren<Text> ().text = ControlManager.CM.shootUpLeft.ToString ();
				continue;
			}
		}
	}

	void Update(){
	}

	void OnGUI(){
		// OnGUI can run several times per frame. keyEvent holds whichever event came last, and
		// waitForKey polls it.
		keyEvent = Event.current; //Whatever key is pressed is the key-event that's current

		// Only the first key event after StartAssignment is captured. Clearing waitingForKey stops
		// later events from overwriting newKey.
		if (keyEvent.isKey && waitingForKey) {
			newKey = keyEvent.keyCode;
			waitingForKey = false;
		}
	}

	public void StartAssignment(string keyName){
		// This stops a second rebind from starting while one is already waiting, since both would
		// share newKey and buttonText.
		if (!waitingForKey) {
			StartCoroutine (AssignKey (keyName));
		}
	}

	/// <summary>
	/// Must be called before StartAssignment, because AssignKey writes the new key name into
	/// whichever Text was sent last.
	/// </summary>
	public void SendText(Text text){
		buttonText = text;
	}

	IEnumerator waitForKey(){
		// keyEvent is null until OnGUI has run at least once.
		while (!keyEvent.isKey) {
			yield return null;
		}
	}

	/// <summary>
	/// keyName must match one of the camelCase cases below. Any other value still waits for a key,
	/// but then changes nothing.
	/// </summary>
	public IEnumerator AssignKey(string keyName){
		waitingForKey = true;
		yield return waitForKey ();

		switch (keyName) {
		case "moveUp":
			ControlManager.CM.moveUp = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.moveUp.ToString (); //Change the text on the button
			// The PlayerPrefs keys are PascalCase and differ from the keyName strings, so whatever
			// reads them back must use these exact spellings.
			PlayerPrefs.SetString ("MoveUp", ControlManager.CM.moveUp.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "moveRight":
			ControlManager.CM.moveRight = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.moveRight.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("MoveRight", ControlManager.CM.moveRight.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "moveDown":
			ControlManager.CM.moveDown = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.moveDown.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("MoveDown", ControlManager.CM.moveDown.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "moveLeft":
			ControlManager.CM.moveLeft = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.moveLeft.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("MoveLeft", ControlManager.CM.moveLeft.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "shootUp":
			ControlManager.CM.shootUp = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.shootUp.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("ShootUp", ControlManager.CM.shootUp.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "shootUpRight":
			ControlManager.CM.shootUpRight = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.shootUpRight.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("ShootUpRight", ControlManager.CM.shootUpRight.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "shootRight":
			ControlManager.CM.shootRight = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.shootRight.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("ShootRight", ControlManager.CM.shootRight.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "shootDownRight":
			ControlManager.CM.shootDownRight = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.shootDownRight.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("ShootDownRight", ControlManager.CM.shootDownRight.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "shootDown":
			ControlManager.CM.shootDown = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.shootDown.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("ShootDown", ControlManager.CM.shootDown.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "shootDownLeft":
			ControlManager.CM.shootDownLeft = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.shootDownLeft.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("ShootDownLeft", ControlManager.CM.shootDownLeft.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "shootLeft":
			ControlManager.CM.shootLeft = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.shootLeft.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("ShootLeft", ControlManager.CM.shootLeft.ToString ()); //Save the key as a string to be saved on the drive
			break;
		case "shootUpLeft":
			ControlManager.CM.shootUpLeft = newKey; //Change the variable to be the key the player is looking for
			buttonText.text = ControlManager.CM.shootUpLeft.ToString (); //Change the text on the button
			PlayerPrefs.SetString ("ShootUpLeft", ControlManager.CM.shootUpLeft.ToString ()); //Save the key as a string to be saved on the drive
			break;
		}

		yield return null;
	}
}

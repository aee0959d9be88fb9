using UnityEngine;

public class OptionsPanelManagement : MonoBehaviour
{

    public GameObject optionsPanel;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The null check lets this script stay in the scene with no panel assigned. Escape is read
        // straight from the keyboard, so a gamepad cannot close this panel here.
        if (optionsPanel != null && optionsPanel.activeSelf){
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                optionsPanel.SetActive(false);
            }
        }
	}
}

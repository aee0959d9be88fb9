using UnityEngine;
using Rewired.UI.ControlMapper;

public class OpenControlOptions : MonoBehaviour
{
    public ControlMapper controlsPanel;
    // Use this for initialization
    void Start ()
    {
        // Closed at start so the remapping UI is hidden until it is asked for.
        controlsPanel.Close(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void activateControlOptions()
    {
        controlsPanel.Open();
    }

    public void deactivateControlOptions()
    {
        // Closed with true here, unlike the false in Start.
        controlsPanel.Close(true);
    }
}

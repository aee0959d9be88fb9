/*
 * Loads the "Farts On" preference, on by default, into the UI toggle and CrossData.fartsOn at
 * start. It then writes the toggle's state back to PlayerPrefs and CrossData every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class ToggleFartSounds : MonoBehaviour
{
    public Toggle fartsToggle;

    void Start()
    {
        if (PlayerPrefs.GetInt("Farts On", 1) == 1)
        {
            CrossData.fartsOn = true;
            fartsToggle.isOn = true;
        }
        else
        {
            CrossData.fartsOn = false;
            fartsToggle.isOn = false;
        }
    }

    void Update()
    {
        if (fartsToggle.isOn)
        {
            PlayerPrefs.SetInt("Farts On", 1);
            CrossData.fartsOn = true;
        }
        else
        {
            PlayerPrefs.SetInt("Farts On", 0);
            CrossData.fartsOn = false;
        }
    }
}

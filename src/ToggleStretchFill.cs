/*
 * Loads the "Stretch On" preference, on by default, into the toggle and CrossData.stretchOn at
 * start. It then mirrors the toggle into PlayerPrefs and CrossData every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class ToggleStretchFill : MonoBehaviour
{
    public Toggle stretchToggle;

    void Start()
    {
        if (PlayerPrefs.GetInt("Stretch On", 1) == 1)
        {
            CrossData.stretchOn = true;
            stretchToggle.isOn = true;
        }
        else
        {
            CrossData.stretchOn = false;
            stretchToggle.isOn = false;
        }
    }

    void Update()
    {
        if (stretchToggle.isOn)
        {
            PlayerPrefs.SetInt("Stretch On", 1);
            CrossData.stretchOn = true;
        }
        else
        {
            PlayerPrefs.SetInt("Stretch On", 0);
            CrossData.stretchOn = false;
        }
    }
}

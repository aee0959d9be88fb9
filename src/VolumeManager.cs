/*
 * Restores the sound and music slider values from PlayerPrefs, with defaults of 0.5 and 0.4. Two
 * public handlers save the current slider value and copy the stored value into CrossData.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class VolumeManager : MonoBehaviour
{
    public GameObject soundVolSlider;
    public GameObject musicVolSlider;

    void Start()
    {
        soundVolSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("Sound Volume", 0.5f);
        musicVolSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("Music Volume", 0.4f);
    }

    void Update()
    {
        
    }

    public void adjustSoundVolume()
    {
        PlayerPrefs.SetFloat("Sound Volume", soundVolSlider.GetComponent<Slider>().value);
        CrossData.soundVolume = PlayerPrefs.GetFloat("Sound Volume");
    }

    public void adjustMusicVolume()
    {
        PlayerPrefs.SetFloat("Music Volume", musicVolSlider.GetComponent<Slider>().value);
        CrossData.musicVolume = PlayerPrefs.GetFloat("Music Volume");
    }
}

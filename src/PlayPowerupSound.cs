/*
 * Plays the power-up AudioSource once each time playSound is set, restarting it if it is playing,
 * then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayPowerupSound : MonoBehaviour
{
    public bool playSound;
    public AudioSource powerUpSound;


    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (powerUpSound.isPlaying)
            {
                powerUpSound.Stop();
            }

            powerUpSound.Play();
            playSound = false;
        }
    }
}

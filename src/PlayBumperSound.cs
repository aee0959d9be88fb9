/*
 * Plays the bumper AudioSource once each time another script sets playSound, restarting it if it
 * is playing, then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayBumperSound : MonoBehaviour
{
    public bool playSound;
    public AudioSource bumperSound;

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (bumperSound.isPlaying)
            {
                bumperSound.Stop();
            }
            bumperSound.Play();
            playSound = false;
        }
    }
}

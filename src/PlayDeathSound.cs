/*
 * Plays the death AudioSource once per raised playSound flag, restarting it if already playing,
 * then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayDeathSound : MonoBehaviour
{
    public bool playSound;
    public AudioSource deathSound;

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (deathSound.isPlaying)
            {
                deathSound.Stop();
            }
            deathSound.Play();
            playSound = false;
        }
    }
}

/*
 * Plays the chase AudioSource once each time playSound is set, restarting it if it is playing,
 * then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayWandererChaserSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource chaseSound;

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (chaseSound.isPlaying)
            {
                chaseSound.Stop();
            }
            chaseSound.Play();
            playSound = false;
        }
    }
}

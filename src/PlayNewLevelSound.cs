/*
 * Plays the new-level AudioSource once each time playSound is set, restarting it if it is playing,
 * then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayNewLevelSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource newLevelSound;


    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (newLevelSound.isPlaying)
            {
                newLevelSound.Stop();
            }
            newLevelSound.Play();
            playSound = false;
        }
    }
}

/*
 * Plays the noFartsSound AudioSource once each time playSound is set, restarting it if it is
 * playing, then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayNoFartsSound : MonoBehaviour
{
    public bool playSound;
    public AudioSource noFartsSound;


    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (noFartsSound.isPlaying)
            {
                noFartsSound.Stop();
            }
            noFartsSound.Play();
            playSound = false;
        }
    }
}

/*
 * Plays the out-of-zone AudioSource once each time playSound is set, restarting it if it is
 * playing, then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayOutOfZoneSound : MonoBehaviour
{
    public bool playSound;
    public AudioSource outOfZoneSound;


    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (outOfZoneSound.isPlaying)
            {
                outOfZoneSound.Stop();
            }
            outOfZoneSound.Play();
            playSound = false;
        }
    }
}

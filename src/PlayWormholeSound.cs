/*
 * Plays the wormhole AudioSource once each time playSound is set, restarting it if it is playing,
 * then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayWormholeSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource wormholeSound;

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (wormholeSound.isPlaying)
            {
                wormholeSound.Stop();
            }
            wormholeSound.Play();
            playSound = false;
        }
    }
}

/*
 * Plays the small-explosion AudioSource once each time playSound is set, restarting it if already
 * playing, then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayEnemySmallExplosionSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource smallExplosion;


    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (smallExplosion.isPlaying)
            {
                smallExplosion.Stop();
            }
            smallExplosion.Play();
            playSound = false;
        }
    }
}

/*
 * Plays the attack AudioSource once each time playSound is set, restarting it if it is playing,
 * then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayEnemyAttackSound : MonoBehaviour
{
    public bool playSound;
    public AudioSource attackSound;

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (attackSound.isPlaying)
            {
                attackSound.Stop();
            }
            attackSound.Play();
            playSound = false;
        }
    }
}

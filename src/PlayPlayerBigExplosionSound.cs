/*
 * Plays one big player explosion clip each time another script sets playSound, chosen at random
 * among three. While the static CrossData.fartsOn flag is true, it picks from the three fart clips
 * instead. The chosen clip is restarted from the beginning if it is already playing. The flag is
 * then cleared, so each request plays once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayPlayerBigExplosionSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource playerBigExplosionSoundOne;
    public AudioSource playerBigExplosionSoundTwo;
    public AudioSource playerBigExplosionSoundThree;
    /// <summary>
    /// Fart clips, used in place of the explosion clips only while CrossData.fartsOn is true.
    /// </summary>
    public AudioSource playerBigFartSoundOne;
    public AudioSource playerBigFartSoundTwo;
    public AudioSource playerBigFartSoundThree;


    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            // fartsOn is read when the request is handled, so the set that plays follows its value
            // in that frame, not when the flag was raised.
            if (!CrossData.fartsOn)
            {
                // Integer Random.Range excludes the upper bound, so the value is 1, 2 or 3 with
                // equal odds and one branch always runs.
                int randomSelect = UnityEngine.Random.Range(1, 4);

                if (randomSelect == 1)
                {
                    if (playerBigExplosionSoundOne.isPlaying)
                    {
                        playerBigExplosionSoundOne.Stop();
                    }
                    playerBigExplosionSoundOne.Play();
                    playSound = false;
                    // Returning right after a clip starts ends this Update; every branch clears
                    // playSound itself.
                    return;
                }
                else if (randomSelect == 2)
                {
                    if (playerBigExplosionSoundTwo.isPlaying)
                    {
                        playerBigExplosionSoundTwo.Stop();
                    }
                    playerBigExplosionSoundTwo.Play();
                    playSound = false;
                    return;
                }
                else if (randomSelect == 3)
                {
                    if (playerBigExplosionSoundThree.isPlaying)
                    {
                        playerBigExplosionSoundThree.Stop();
                    }
                    playerBigExplosionSoundThree.Play();
                    playSound = false;
                    return;
                }
            } else
            {
                // A separate draw over the same 1 to 3 range, used for the fart set.
                int randomSelect2 = UnityEngine.Random.Range(1, 4);

                if (randomSelect2 == 1)
                {
                    if (playerBigFartSoundOne.isPlaying)
                    {
                        playerBigFartSoundOne.Stop();
                    }
                    playerBigFartSoundOne.Play();
                    playSound = false;
                    return;
                }
                else if (randomSelect2 == 2)
                {
                    if (playerBigFartSoundTwo.isPlaying)
                    {
                        playerBigFartSoundTwo.Stop();
                    }
                    playerBigFartSoundTwo.Play();
                    playSound = false;
                    return;
                }
                else if (randomSelect2 == 3)
                {
                    if (playerBigFartSoundThree.isPlaying)
                    {
                        playerBigFartSoundThree.Stop();
                    }
                    playerBigFartSoundThree.Play();
                    playSound = false;
                    return;
                }
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays one of three player explosion clips each time another script sets playSound, picked at
/// random with equal odds. The static CrossData.fartsOn flag switches the choice to three fart
/// clips. Whichever clip is picked is restarted if it is already playing. playSound is then
/// cleared, so one request yields one clip.
/// </summary>
public class PlayPlayerExplosionSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource playerExplosionSoundOne;
    public AudioSource playerExplosionSoundTwo;
    public AudioSource playerExplosionSoundThree;
    /// <summary>
    /// Used in place of the explosion clips only while CrossData.fartsOn is true.
    /// </summary>
    public AudioSource playerFartSoundOne;
    public AudioSource playerFartSoundTwo;
    public AudioSource playerFartSoundThree;


    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            // The flag is checked when the request is handled, so its value in that frame decides
            // the set.
            if (!CrossData.fartsOn)
            {
                // Random.Range with ints never returns 4, so this yields 1, 2 or 3 and one of the
                // three branches always matches.
                int randomSelect = UnityEngine.Random.Range(1, 4);

                if (randomSelect == 1)
                {
                    if (playerExplosionSoundOne.isPlaying)
                    {
                        playerExplosionSoundOne.Stop();
                    }
                    playerExplosionSoundOne.Play();
                    playSound = false;
                    // Each branch resets playSound before returning, so the next request must set
                    // it again.
                    return;
                }
                else if (randomSelect == 2)
                {
                    if (playerExplosionSoundTwo.isPlaying)
                    {
                        playerExplosionSoundTwo.Stop();
                    }
                    playerExplosionSoundTwo.Play();
                    playSound = false;
                    return;
                }
                else if (randomSelect == 3)
                {
                    if (playerExplosionSoundThree.isPlaying)
                    {
                        playerExplosionSoundThree.Stop();
                    }
                    playerExplosionSoundThree.Play();
                    playSound = false;
                    return;
                }
            }
            else
            {
                // A fresh draw in the same 1 to 3 range picks among the fart clips.
                int randomSelect2 = UnityEngine.Random.Range(1, 4);

                if (randomSelect2 == 1)
                {
                    if (playerFartSoundOne.isPlaying)
                    {
                        playerFartSoundOne.Stop();
                    }
                    playerFartSoundOne.Play();
                    playSound = false;
                    return;
                }
                else if (randomSelect2 == 2)
                {
                    if (playerFartSoundTwo.isPlaying)
                    {
                        playerFartSoundTwo.Stop();
                    }
                    playerFartSoundTwo.Play();
                    playSound = false;
                    return;
                }
                else if (randomSelect2 == 3)
                {
                    if (playerFartSoundThree.isPlaying)
                    {
                        playerFartSoundThree.Stop();
                    }
                    playerFartSoundThree.Play();
                    playSound = false;
                    return;
                }
            }
        }
    }
}

/*
 * Keeps two music tracks in step with pausing and with the level number from LevelManager. Both
 * volumes come from CrossData.musicVolume at start. Each frame, pausing pauses whichever track is
 * playing and resuming unpauses both. On levels 10 and 30 trackTwo replaces trackOne, and levels
 * 20 and 40 switch back.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioSource trackOne;

    public AudioSource trackTwo;

    // Start is called before the first frame update
    private void Start()
    {
        trackOne.volume = CrossData.musicVolume;
        trackTwo.volume = CrossData.musicVolume;
    }

    // Update is called once per frame
    private void Update()
    {
        if (this.GetComponent<PauseGame>().paused)
        {
            if (trackOne.isPlaying)
            {
                trackOne.Pause();
            }
            else if (trackTwo.isPlaying)
            {
                trackTwo.Pause();
            }
        }
        else
        {
            if (!trackOne.isPlaying)
            {
                trackOne.UnPause();
            }

            if (!trackTwo.isPlaying)
            {
                trackTwo.UnPause();
            }
        }

        if (!this.GetComponent<PauseGame>().paused)
        {
            if (this.GetComponent<LevelManager>().levelNumber == 10 || this.GetComponent<LevelManager>().levelNumber == 30)
            {
                // The isPlaying check makes the switch happen once: after trackTwo starts, later
                // frames on the same level leave it running instead of restarting it.
                if (!trackTwo.isPlaying)
                {
                    trackOne.Stop();

                    trackTwo.Play();
                }
            }
            else if (this.GetComponent<LevelManager>().levelNumber == 20 || this.GetComponent<LevelManager>().levelNumber == 40)
            {
                if (!trackOne.isPlaying)
                {
                    trackTwo.Stop();

                    trackOne.Play();
                }
            }
        }
    }
}

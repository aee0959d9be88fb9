using UnityEngine;

public class AdjustSoundVolume : MonoBehaviour
{
    private AudioSource[] audioSources;
    float currentVolume;

    // Start is called before the first frame update
    void Start()
    {
        // Only sources that exist at Start are adjusted; any created later keep their own volume.
        audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        // Reads 0 when no value has been saved yet.
        currentVolume = PlayerPrefs.GetFloat("Sound Volume");

        for (int i = 0; i < audioSources.Length; i++)
        {
            // The two music tracks are left for AdjustMusicVolume. A source with no clip is no
            // track, so it takes the sound volume.
            if (audioSources[i].clip == null || audioSources[i].clip.name != "TrackOne" && audioSources[i].clip.name != "TrackTwo"){
                audioSources[i].volume = currentVolume;
            }
        }

    }

}

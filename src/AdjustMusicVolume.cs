using UnityEngine;

public class AdjustMusicVolume : MonoBehaviour
{
    public AudioSource music;

    // Start is called before the first frame update
    void Start()
    {
        // GetFloat returns 0 when the key was never saved; on a first run VolumeManager, which
        // starts first, has stored the default.
        music.volume = PlayerPrefs.GetFloat("Music Volume");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Public so a menu can reapply the saved value straight after it changes.
    /// </summary>
    public void adjustMenuMusic()
    {
        music.volume = PlayerPrefs.GetFloat("Music Volume");
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Raised by GrowWave.Start for every new wave; overlapping waves restart this one clip.
/// </summary>
public class PlayWaveSound : MonoBehaviour
{
    public bool playSound = false;
    public AudioSource waveSound;

    // Start is called before the first frame update
    void Start()
    {
     }

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (waveSound.isPlaying)
            {
                waveSound.Stop();
            }
            waveSound.Play();
            playSound = false;
        }
    }
}

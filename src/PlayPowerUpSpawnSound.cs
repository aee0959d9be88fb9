using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Raised by TriggerPowerUpNoise when a power-up object starts; plays powerUpSpawn once per
/// request.
/// </summary>
public class PlayPowerUpSpawnSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource powerUpSpawn;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (powerUpSpawn.isPlaying)
            {
                powerUpSpawn.Stop();
            }
            powerUpSpawn.Play();
            playSound = false;
        }
    }
}

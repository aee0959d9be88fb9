using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Any number of requests made before the next frame produce a single play of layingSpawnSound.
/// </summary>
public class PlayEnemyLayingSpawnSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource layingSpawnSound;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (layingSpawnSound.isPlaying)
            {
                layingSpawnSound.Stop();
            }
            layingSpawnSound.Play();
            playSound = false;
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Set playSound to true to play appearSound once; a clip that is still sounding is cut and started
/// again.
/// </summary>
public class PlayEnemyAppearSound : MonoBehaviour
{
    public bool playSound;
    public AudioSource appearSound;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (appearSound.isPlaying)
            {
                appearSound.Stop();
            }
            appearSound.Play();
            playSound = false;
        }
    }
}

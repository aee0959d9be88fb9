using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A request restarts the clip even if it is mid-play, so quick requests cut each other short.
/// </summary>
public class PlayEnemyLayingMineSound : MonoBehaviour
{
    public bool playSound;
    public AudioSource layingMineSound;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (layingMineSound.isPlaying)
            {
                layingMineSound.Stop();
            }
            layingMineSound.Play();
            playSound = false;
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One request, one play: layoutChangeSound restarts from zero if it is still running when asked
/// again.
/// </summary>
public class PlayLayoutChangeSound : MonoBehaviour
{

    public bool playSound;
    public AudioSource layoutChangeSound;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (playSound)
        {
            if (layoutChangeSound.isPlaying)
            {
                layoutChangeSound.Stop();
            }
            layoutChangeSound.Play();
            playSound = false;
        }
    }
}
